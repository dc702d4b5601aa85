using UnityEngine;

namespace Dalgona
{
    /// <summary>
    /// A piece of the dalgona cookie (a "Settore" on layer 8): the needle scraping over it breaks it
    /// off to fall, and the controller checks the cookie; put back, it returns whole to its place.
    /// </summary>
    public class PezzoDalgona : MonoBehaviour
    {
        public Rigidbody rigid;

        private ControllerDalgona controller;
        private Vector3 posizioneIniziale;
        private Quaternion rotazioneIniziale;
        private bool rotto;

        public void Inizializza(ControllerDalgona controller)
        {
            this.controller = controller;
            posizioneIniziale = transform.localPosition;
            rotazioneIniziale = transform.localRotation;
        }

        public void Esplodi()
        {
            if (rotto) return;
            rotto = true;
            rigid.isKinematic = false;
            controller.ControllaDalgona();
        }

        public void RimettiAPosto()
        {
            rotto = false;
            rigid.isKinematic = true;
            rigid.velocity = Vector3.zero;
            transform.localPosition = posizioneIniziale;
            transform.localRotation = rotazioneIniziale;
        }

        public bool PezzoRotto()
        {
            return rotto;
        }
    }
}
