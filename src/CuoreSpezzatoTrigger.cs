using UnityEngine;

/// <summary>
/// Disables both halves' trigger colliders when any piece enters, so they fire only once, and
/// rejoins the heart.
/// </summary>
public class CuoreSpezzatoTrigger : MonoBehaviour
{
    public CuoreHeartbreaker cuore;

    //metodo chiamato nel trigger dei cuoricini mezzi
    public void OnTriggerEnter(Collider other)
    {
        if(other.GetComponentInParent<PezzoCuoreSpezzato>())
        {
            // Disabling only when both are still on stops the second trigger from repeating the
            // work.
            if (cuore.triggerPezzo1.GetComponent<BoxCollider>().enabled && cuore.triggerPezzo2.GetComponent<BoxCollider>().enabled)
            {
                cuore.triggerPezzo1.GetComponent<BoxCollider>().enabled = false;
                cuore.triggerPezzo2.GetComponent<BoxCollider>().enabled = false;
                cuore.UnisciCuore();
            }
        }
    }
}
