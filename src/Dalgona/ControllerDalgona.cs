/*
 * Runs the dalgona minigame: it holds the list of cookies, passes touches to CameraDrawTexture to
 * place the needle, and reacts when the current cookie completes. Inizializza must run first,
 * because it sets dalgonaAttuale and binds the splat texture. After that, ControllaDalgona fires
 * the win effects once per state change. The next and repeat buttons start CoroutineNextDalgona,
 * which swaps or resets the cookie and enables tapping again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dalgona
{
    public class ControllerDalgona : MonoBehaviour
    {
        [Header("Parametri")]
        public float frequenzaAggiornamentoPezzi;
        public Vector3 offsetAgo;
        [Header("Oggetti & Scripts")]
        public Material materialeDalgona;
        public GameObject ago;
        public Transizione bottoneRipeti;
        public Transizione bottoneNext;
        public CameraDrawTexture scriptCamera;
        [Header("Posizioni")]
        public Transform posizioneDalgonaFuori;
        public Transform posizioneDalgonaDentro;
        [Header("Videogioco")]
        public ParticleSystem particelleVittoria;
        public AudioClip suonoVittoria;
        public StatoDalgona statoAttuale;
        public int numeroDalgonaAttuale;
        public BiscottoDalgona dalgonaAttuale;
        public BiscottoDalgona[] listaDalgonaDisponibili;

        private float timerAggiornamento;
        /// <summary>
        /// canTap starts false and only becomes true at the end of CoroutineNextDalgona;
        /// ControllaDalgona clears it on a win.
        /// </summary>
        private bool canTap;
        private bool isCambiandoDalgona;

        [EnableInPlayMode][ButtonInspector] [SerializeField] private bool inspector_bottone_29;

        public void Inizializza(RenderTexture splatmap)
        {
            // Each cookie is hidden and then initialized, and BiscottoDalgona.Inizializza
            // activates its object again, so every cookie ends up active.
            foreach (BiscottoDalgona dalgona in listaDalgonaDisponibili)
            {
                dalgona.Disattiva();
                dalgona.Inizializza(this);
            }

            // numeroDalgonaAttuale must be a valid index into listaDalgonaDisponibili at this
            // point.
            dalgonaAttuale = listaDalgonaDisponibili[numeroDalgonaAttuale];

            // The material reads the render texture through its _Splat property.
            materialeDalgona.SetTexture("_Splat", splatmap);

            bottoneNext.gameObject.SetActive(false);
            bottoneRipeti.gameObject.SetActive(false);
        }
        
        public void ControllaDalgona()
        {
            StatoDalgona temp = dalgonaAttuale.Controlla();

            // Comparing against the stored state makes the win effects run once per transition
            // instead of on every call.
            if(temp != statoAttuale)
            {
                statoAttuale = temp;

                if (statoAttuale == StatoDalgona.Completato)
                {
                    RenneNix.Mobile.MobileAdmobSample.ShowInterstitial();
                        
                    ago.transform.SetParent(transform);
                    canTap = false;
                    AudioSource.PlayClipAtPoint(suonoVittoria, Camera.main.transform.position, 0.5f);
                    particelleVittoria.transform.position = ago.transform.position;
                    particelleVittoria.Play();
                    bottoneNext.gameObject.SetActive(true);
                    bottoneRipeti.gameObject.SetActive(true);

                    Score.Instance.completaLevel(dalgonaAttuale.gameObject);
                }
            }
        }

        public void OnPress(Tocco tocco)
        {
            Vector3 position = ago.transform.position;
            // SettaBinStatico receives the needle position by reference, and whatever it leaves
            // there is applied to the needle.
            scriptCamera.SettaBinStatico(tocco, ref position);
            ago.transform.position = position;

            // The needle follows the touch either way, but feedback only starts while tapping is
            // allowed.
            if (canTap) EmissionFeedback.Instance.PlayFeedback(tocco.idTocco);
        }

        public void OnKeep(Tocco tocco)
        {
            Vector3 position = ago.transform.position;
            scriptCamera.SettaBinStatico(tocco, ref position);
            ago.transform.position = position;
        }

        public void OnRelease(Tocco tocco)
        {
            EmissionFeedback.Instance.StopFeedback(tocco.idTocco);
        }

        public void PremiBottoneCambiaSchema()
        {
            RenneNix.Mobile.MobileAdmobSample.ShowInterstitial();
            StartCoroutine(CoroutineNextDalgona());
        }

        private IEnumerator CoroutineNextDalgona(bool ripeti = false)
        {
            // isCambiandoDalgona stays true from here, through the one-second wait, until the swap
            // is finished.
            isCambiandoDalgona = true;
            yield return new WaitForSeconds(1f);

            if(!ripeti)
            {
                dalgonaAttuale.Disattiva();

                // Advances with wraparound: with three cookies, index 2 goes back to 0, and any
                // other index adds one.
                numeroDalgonaAttuale = numeroDalgonaAttuale >= listaDalgonaDisponibili.Length - 1 ? 0 : numeroDalgonaAttuale + 1;

                dalgonaAttuale = listaDalgonaDisponibili[numeroDalgonaAttuale];
            }
            else dalgonaAttuale.RimettiAPosto();

            // Both paths reach this line, which reinitializes every piece and reactivates the
            // cookie object.
            dalgonaAttuale.Inizializza(this);

            scriptCamera.EliminaTraccia();

            ago.transform.SetParent(transform);
            // The offset is applied in the controller's local space, and the needle is left
            // parented to the controller.
            ago.transform.localPosition = offsetAgo;
            ago.transform.localEulerAngles = Vector3.zero;
            ago.transform.SetParent(dalgonaAttuale.transform);
            ago.transform.SetParent(transform);

            bottoneNext.gameObject.SetActive(false);
            bottoneRipeti.gameObject.SetActive(false);

            isCambiandoDalgona = false;
            canTap = true;
        }

        public void PremiBottoneRipeti()
        {
            RenneNix.Mobile.MobileAdmobSample.ShowInterstitial();
            StartCoroutine(CoroutineNextDalgona(true));
        }
    }
}
