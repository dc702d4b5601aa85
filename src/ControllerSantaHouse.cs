/*
 * Runs a scene with three touchable props (a cat, a rocking chair and a gnome head) and a pool of
 * letters to be collected. Start builds the to-draw list from the children of containerLettere and
 * gives the head script the handler that draws letters. Each draw takes a random letter out of the
 * to-draw list, moves it to the extracted list and starts its appearance coroutine. When the pool
 * is empty, the draw handler calls StopProtezioning instead. LetteraPresa hides a picked letter,
 * plays a sound, speeds up the head and raises the on-screen counter. Chair and gnome presses are
 * ignored until a delay equal to their sound's length has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public class ControllerSantaHouse : MonoBehaviour
{
    [Header("Audio e Animazione Gatto")] 
    public Animation animazioneGatto;
    public AnimationClip clipAnimazioneGattoIdle, clipAnimazioneGattoFusa;
    public AudioClip[] audioGatto;
    private bool isGattoFacendoFusa;

    [Header("Audio e Animazione Sedia")] 
    public Pendolo scriptPendoloSedia;
    public AudioClip suonoSedia;
    private bool canTouchSedia = true;

    [Header("Audio e Animazione Testa")] 
    public Scala scritpTestaGnomo;
    public AudioClip[] suonoGnomo;
    private bool canTouchGnomo = true;

    [Header("Lettere")] 
    public AudioClip suonoLetteraPresa;
    public Transform containerLettere;
    public List<Letterina> listaLettereDaEstrarre;
    public List<Letterina> listaLettereEstratte;

    [Header("Container")] 
    public TMP_Text scrittaContatore;
    public Transizione transizioneContatore;
    public Transform pernoPernoCamera;
    public GameObject tutorial;
    private int letterePrese;

    [Serializable]
    public class Letterina
    {
        public GameObject gameObject;
        public Renderer renderer;
        public BoxCollider boxCollider;
    }

    private void Start()
    {
        // Any list filled in the inspector is replaced by one entry per direct child, in child
        // order; five children give five entries, and a child without a Renderer or BoxCollider
        // leaves that field null.
        listaLettereDaEstrarre = new List<Letterina>();

        for (int i = 0; i < containerLettere.childCount; i++)
        {
            Letterina nuovaLetteraDaEstrarre = new Letterina();
            nuovaLetteraDaEstrarre.gameObject = containerLettere.GetChild(i).gameObject;
            nuovaLetteraDaEstrarre.renderer = containerLettere.GetChild(i).GetComponent<Renderer>();
            nuovaLetteraDaEstrarre.boxCollider = containerLettere.GetChild(i).GetComponent<BoxCollider>();

            listaLettereDaEstrarre.Add(nuovaLetteraDaEstrarre);
        }

        listaLettereEstratte = new List<Letterina>();

        // This assignment replaces any earlier handler on the head script, so this controller
        // becomes its only target.
        scritpTestaGnomo.cosaFare = AppariLetterinaCasuale;

    }


    private void AppariLetterinaCasuale()
    {
        Letterina lettera = PrendiLetteraCasuale();
        // A null result means the to-draw list is empty.
        if (lettera == null)
        {
            scritpTestaGnomo.StopProtezioning();
            return;
        }

        StartCoroutine(lettera.gameObject.GetComponent<AppariLetterine>().Apparizione());
    }


    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so with three letters left the index is
    /// 0, 1 or 2. Each drawn letter moves to the extracted list, so a letter is drawn at most once
    /// until AzzeraLettere returns it.
    /// </summary>
    public Letterina PrendiLetteraCasuale()
    {
        if (TutteLettereEstratte())
        {
            return null;
        }

        int randomIndex = Random.Range(0, listaLettereDaEstrarre.Count);

        Letterina lettera = listaLettereDaEstrarre[randomIndex];

        // The object is activated with its renderer off. Only the collider is switched back on
        // here, so the renderer stays disabled when this method returns.
        lettera.renderer.enabled = false;
        lettera.boxCollider.enabled = false;
        lettera.gameObject.SetActive(true);

        lettera.boxCollider.enabled = true;

        listaLettereDaEstrarre.RemoveAt(randomIndex);
        listaLettereEstratte.Add(lettera);


        return lettera;
    }

    /// <summary>
    /// Moves every extracted letter back into the to-draw pool. It walks backwards so that RemoveAt
    /// never shifts an index the loop has yet to visit.
    /// </summary>
    private void AzzeraLettere()
    {
        for (int i = listaLettereEstratte.Count - 1; i >= 0; i--)
        {
            listaLettereDaEstrarre.Add(listaLettereEstratte[i]);
            listaLettereEstratte.RemoveAt(i);
        }
    }

    private bool TutteLettereEstratte()
    {
        return listaLettereDaEstrarre.Count == 0;
    }

    public void OnPressGatto(Tocco tocco)
    {
        GattoToccato();
    }


    public void GattoToccato()
    {
        StartCoroutine(GattoToccatoCoroutine());
    }


    /// <summary>
    /// The purr state is read at the start and flipped at the end. Stopping the purr fades to idle,
    /// stops the audio and waits until the animation stops playing before flipping the flag.
    /// Starting the purr loops the first cat clip and flips the flag in the same frame.
    /// </summary>
    private IEnumerator GattoToccatoCoroutine()
    {
        AnimationClip clipAnimazioneDaFare = null;
        bool attendiSoloPrimoClip = false;
        if (isGattoFacendoFusa)
        {
            clipAnimazioneDaFare = clipAnimazioneGattoIdle;
            AudioManager.Instance.StoppaAudio();
            attendiSoloPrimoClip = true;
        }
        else
        {
            clipAnimazioneDaFare = clipAnimazioneGattoFusa;
            AudioManager.Instance.RiproduciSuonoLoop(audioGatto[0]);
        }


        // CrossFade looks the clip up by name, so each clip must be registered on the Animation
        // component under that name, with a 0.2-second blend.
        animazioneGatto.CrossFade(clipAnimazioneDaFare.name, 0.2f);


        if (attendiSoloPrimoClip)
        {
            while (animazioneGatto.isPlaying)
            {
                yield return null;
            }
        }

        isGattoFacendoFusa = !isGattoFacendoFusa;
    }

    /// <summary>
    /// Presses are ignored until RiabilitaSedia clears the lock after suonoSedia's length in
    /// seconds. The sound itself is not played here.
    /// </summary>
    public void DondolaSedia()
    {
        if (canTouchSedia == false)
        {
            return;
        }

        StartCoroutine(scriptPendoloSedia.Inerzia());

        canTouchSedia = false;

        StartCoroutine(RiabilitaSedia());
    }


    /// <summary>
    /// The whole clip array is passed to Play, but the lock lasts only for the length of the first
    /// clip.
    /// </summary>
    public void PremiGnomo()
    {
        if (canTouchGnomo == false)
        {
            return;
        }

        canTouchGnomo = false;

        // The head's one-shot calls cosaFare at the end of its cycle, which draws a letter.
        AudioManager.Instance.Play(suonoGnomo);
        scritpTestaGnomo.PlayOneShot();

        StartCoroutine(RiabilitaGnomo());
    }

    /// <summary>
    /// Matches by instance ID, searching the extracted list before the to-draw list. It throws for
    /// any object that was not a child of containerLettere when Start ran.
    /// </summary>
    private Letterina PrendiLetterinaCorrispondente(GameObject gameObject)
    {
        foreach (var letterina in listaLettereEstratte)
        {
            if (letterina.gameObject.GetInstanceID() == gameObject.GetInstanceID())
            {
                return letterina;
            }
        }

        foreach (var letterina in listaLettereDaEstrarre)
        {
            if (letterina.gameObject.GetInstanceID() == gameObject.GetInstanceID())
            {
                return letterina;
            }
        }

        throw new Exception("non trovato");
    }


    /// <summary>
    /// The letter may sit in either list. After the Remove and the guarded Add, it sits in the
    /// extracted list exactly once.
    /// </summary>
    public void LetteraPresa(GameObject lettera)
    {
        Letterina letterina = PrendiLetterinaCorrispondente(lettera);


        listaLettereDaEstrarre.Remove(letterina);

        if (listaLettereEstratte.Contains(letterina) == false)
        {
            listaLettereEstratte.Add(letterina);
        }

        lettera.GetComponent<AppariLetterine>().ScompariTutto();

        AudioManager.Instance.Play(suonoLetteraPresa);
        scritpTestaGnomo.PrendeVelocitaMax();
        // A prefix increment, so the first letter picked shows "1".
        scrittaContatore.text = (++letterePrese).ToString();
        Debug.Log("piazzata");
    }

    IEnumerator RiabilitaSedia()
    {
        yield return new WaitForSeconds(suonoSedia.length);
        canTouchSedia = true;
    }

    IEnumerator RiabilitaGnomo()
    {
        yield return new WaitForSeconds(suonoGnomo[0].length);
        canTouchGnomo = true;
    }
}
