/*
 * Rejoins two heart halves. CuoreSpezzatoTrigger calls UnisciCuore, which runs one coroutine at a
 * time: it disables the halves, plays a sound and particles, and eases both halves to the world
 * origin with fixed opposite tilts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CuoreHeartbreaker : MonoBehaviour
{
    public ControllerHeartbreaker controller;
    public PezzoCuoreSpezzato pezzo1;
    public PezzoCuoreSpezzato pezzo2;
    public CuoreSpezzatoTrigger triggerPezzo1;
    public CuoreSpezzatoTrigger triggerPezzo2;
    public GameObject ombraPezzo1;
    public GameObject ombraPezzo2;
    [Header("Aggiunte")]
    public float velocitaAnimazione;
    public AnimationCurve curvaAnimazione;
    public ParticleSystem particelle;
    public AudioClip suono;
    bool isJoining;
    [ButtonInspector]
    [SerializeField] bool inspector_bottone_23;
   
    public void Resetta()
    {
	}

    public void UnisciCuore()
    {
        // While isJoining is set, a second call is ignored.
        if (!isJoining) StartCoroutine(UnisciCuoreCoroutine());
	}
    IEnumerator UnisciCuoreCoroutine()
    {
        isJoining = true;
        // The halves leave the fingers: the heart stays whole.
        pezzo1.Disabilita();
        pezzo2.Disabilita();
        AudioManager.Instance.Play(suono);
        particelle.gameObject.SetActive(true);
        particelle.Play();

        Vector3 positionPartenza1 = pezzo1.transform.position;
        Vector3 positionPartenza2 = pezzo2.transform.position;
        Vector3 positionFinale1 = Vector3.zero;
        Vector3 positionFinale2 = Vector3.zero;

        Quaternion rotazionePartenza1 = pezzo1.transform.localRotation;
        Quaternion rotazionePartenza2 = pezzo2.transform.localRotation;

        float time = 0;

        // Only the first half's distance ends the loop, once it is within 0.1 units of the origin.
        while (Vector3.Distance(pezzo1.transform.position, Vector3.zero) > 0.1f)
        {
            // velocitaAnimazione scales the curve's time: at 2 and 60 frames per second, time
            // gains about 0.033 per frame and reaches 1 after about half a second. The curve
            // result is clamped to 0 to 1, so overshooting curves stay between start and end.
            time += Time.deltaTime * velocitaAnimazione;
            pezzo1.transform.position = Vector3.Lerp(positionPartenza1, positionFinale1, Mathf.Clamp01(curvaAnimazione.Evaluate(time)));
            pezzo2.transform.position = Vector3.Lerp(positionPartenza2, positionFinale2, Mathf.Clamp01(curvaAnimazione.Evaluate(time)));

            pezzo1.transform.localRotation = Quaternion.Lerp(rotazionePartenza1, Quaternion.Euler(0, 0, -50), Mathf.Clamp01(curvaAnimazione.Evaluate(time)));
            pezzo2.transform.localRotation = Quaternion.Lerp(rotazionePartenza2, Quaternion.Euler(0, 0, 50), Mathf.Clamp01(curvaAnimazione.Evaluate(time)));

            yield return null;
        }

        isJoining = false;

        // Snapping afterwards closes the last gap left by the 0.1 tolerance, and sets the second
        // half's final pose too.
        pezzo1.transform.position = positionFinale1;
        pezzo2.transform.position = positionFinale2;

        pezzo1.transform.localRotation = Quaternion.Euler(0, 0, -50);
        pezzo2.transform.localRotation = Quaternion.Euler(0, 0, 50);
    }
}
