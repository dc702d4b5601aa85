/*
 * Needle trigger: it breaks the cookie pieces it touches, then has the current cookie recount its
 * state.
 */
using UnityEngine;

namespace Dalgona
{
    public class AgoDalgona : MonoBehaviour
    {
        public ControllerDalgona controllerDalgona;

        public void OnTriggerStay(Collider collider)
        {
            if (collider.transform.parent != null && collider.transform.parent.gameObject.layer == 8)
            {
                // This runs every physics step while the needle overlaps; it only explodes parents
                // that are on layer 8 and named Settore.
                if (collider.transform.parent.name == "Settore")
                {
                    collider.transform.parent.GetComponent<PezzoDalgona>().Esplodi();
                    controllerDalgona.dalgonaAttuale.Controlla();
                }
            }
        }
    }
}
