/*
 * Runs a pinata that loses one life per hit, drops candies, zooms and shakes the camera, and
 * explodes at zero life until it is reset. Touch callbacks turn a touch into a hit point and
 * direction and pass them to Colpisci. Colpisci starts ColpisiCoroutine only when no hit or reset
 * is in progress, and the coroutine holds isColpendo for tempoHit seconds while Update uses that
 * flag to drive the camera field of view. As life falls past fixed fractions of the life range,
 * more candies drop per hit and the pinata, its particles and its trail change colour. Esplodi
 * releases all candies and shows the reset button, and Resetta restores palette, physics, position
 * and a fresh random life.
 */
using System.Collections;
using UnityEngine;

public class Pinata : MonoBehaviour
{
    [Header("Opzioni")]
    public Vector2Int intervalloVita;
    public float potenzaBastonata;
    public float potenzaTorque;
    public float tempoHit = 0.25f;
    /// <summary>
    /// Amount the field of view narrows while a hit is active; the zoomed value is never allowed
    /// below 40 degrees.
    /// </summary>
    public float differenzaFovCamera;
    /// <summary>
    /// Touches closer than this to the pinata's origin strike the rope end instead of the touched
    /// point in OnPress; zero turns that redirection off there.
    /// </summary>
    public float distanzaAttaccoCorda = 0.5f;
    public bool canTap;
    /// <summary>
    /// Slots 0 to 2 are overwritten during play with the next colours, and ResettaCoroutine refills
    /// them from slots 4 to 6, so the array needs at least seven entries.
    /// </summary>
    public Color[] colori;

    /// <summary>
    /// Index into colori of the colour the next colour step applies; advanced and wrapped in
    /// ColpisiCoroutine.
    /// </summary>
    private int coloreAttuale;
    [ReadOnly]
    public int vitaPinata;

    [Header("Riferimenti")]
    public Material materialePinata;

    public Transform puntoInizialeCorda;
    public Transizione pulsanteResetta;
    public PoolSystem poolCaramelle;

    public SphereCollider myCollider;
    public Transform puntoFinaleCorda;
    public ParticleSystem particellaEsplosione;
    public TrailRenderer trail;

    public AudioClip[] suoniBastonate;
    public AudioClip suonoBastonataFinale;
    public ParticleSystem particella;
    public Shaker shakerTelecamera;

    public Camera telecamera;

    public Rigidbody myRigidbody;
    public Transform meshPinata;

    /// <summary>
    /// Needs at least three entries: slots 0 and 1 are swapped after each hit, and slot 2 only
    /// drops from the four-sixths threshold and on explosion.
    /// </summary>
    public CaramellaPinata[] caramelle;

    /// <summary>
    /// True for tempoHit seconds after each accepted hit; it blocks further hits and makes Update
    /// follow the rope point for the zoom.
    /// </summary>
    private bool isColpendo;
    private float fovFinaleCamera;
    private float fovInizialeCamera;
    /// <summary>
    /// True for the half second of ResettaCoroutine, during which Colpisci ignores every hit.
    /// </summary>
    private bool isResettando;
    private Vector3 posizioneIniziale;


    void Start()
    {
        posizioneIniziale = transform.position;
        fovInizialeCamera = telecamera.fieldOfView;
        // Example: a 60 degree camera with a difference of 15 zooms to 45, while a difference of
        // 25 or 30 both stop at the 40 degree floor.
        fovFinaleCamera = Mathf.Max(40, fovInizialeCamera - differenzaFovCamera);
        ColoraPinata();
    }

    /// <summary>
    /// Always paints with slot 0, which after a reset holds the colour copied from slot 4.
    /// </summary>
    void ColoraPinata()
    {
        coloreAttuale = 0;
        materialePinata.color = colori[coloreAttuale];
    }

    public void PoolInizializzato()
    {
        // With no parent, localPosition is the world position, so the trail is moved to the world
        // origin; assigning parent afterwards keeps that world placement.
        if (trail != null)
        {
            trail.transform.parent = null;
            trail.transform.localPosition = new Vector3(0, 0, 0);
            trail.transform.parent = transform;
        }
    }

    public void OnPress(Tocco tocco)
    {
        if (canTap && tocco.hits.Length > 0)
        {
            // Vector from the pinata's origin to the touched point, used both as the hit direction
            // and to measure how close the touch is.
            Vector3 direzione = tocco.hits[0].point - transform.position;

            // Example: with distanzaAttaccoCorda 0.5, a touch 0.8 away strikes that point along
            // the vector, while one 0.3 away strikes the rope end in the swipe's direction.
            if (distanzaAttaccoCorda == 0 || direzione.magnitude > distanzaAttaccoCorda)
                Colpisci(tocco.hits[0].point, direzione);

            else
                Colpisci(puntoFinaleCorda.position, tocco.direzioneDaInizioTocco.normalized);
        }
    }

    /// <summary>
    /// Held or dragged touches only strike the touched point when it lies beyond
    /// distanzaAttaccoCorda; nearer touches do nothing here, unlike OnPress.
    /// </summary>
    public void OnEnter(Tocco tocco)
    {
        if (canTap && tocco.hits.Length > 0)
        {
            Vector3 direzione = tocco.hits[0].point - transform.position;

            if (direzione.magnitude > distanzaAttaccoCorda)
                Colpisci(tocco.hits[0].point, direzione);
        }
    }

    public void OnPressTrigger(Tocco tocco)
    {
        OnPress(tocco);
    }

    public void OnBeginDragTrigger(Tocco tocco)
    {
        OnPress(tocco);
    }

    public void OnKeepTrigger(Tocco tocco)
    {
        OnEnter(tocco);
    }

    /// <summary>
    /// Release always strikes at the rope end along the swipe direction, whatever the touch
    /// distance, as long as the touch still has hits.
    /// </summary>
    public void OnReleaseTrigger(Tocco tocco)
    {
        if (canTap && tocco.hits.Length > 0)
        {
            Colpisci(puntoFinaleCorda.position, tocco.direzioneDaInizioTocco.normalized);
        }
    }

    /// <summary>
    /// A hit arriving within tempoHit of the previous one, or while resetting, is dropped rather
    /// than queued.
    /// </summary>
    public void Colpisci(Vector3 posizione, Vector3 direzione)
    {
        if (!isResettando && !isColpendo)
            StartCoroutine(ColpisiCoroutine(posizione, direzione));
    }

    IEnumerator ColpisiCoroutine(Vector3 posizione, Vector3 direzione)
    {
        isColpendo = true;

        int suonoEscluso = -1;

        // Life never goes below zero; a hit at zero skips the sound and shake and goes straight to
        // Esplodi again.
        if (vitaPinata > 0)
        {
            vitaPinata--;

            if (vitaPinata == 0)
            {
                // Suona suono bastonata finale
                if (suonoBastonataFinale != null)
                    AudioManager.Instance.Play(suonoBastonataFinale);
            }
            else
            {
                // The zoom is rebuilt from the camera's current field of view, so a hit during the
                // ease back starts from wherever the camera is.
                fovInizialeCamera = telecamera.fieldOfView;
                fovFinaleCamera = Mathf.Max(40, fovInizialeCamera - differenzaFovCamera);
            }

            // Stronger shake while more life remains. Example with y = 10: life 9 before the hit
            // gives t 0.9, Lerp 138 and a shake of 1.38; the final hit from life 1 gives t 0.1 and
            // 0.42. Lerp clamps t, so any life at or above y gives 1.5.
            shakerTelecamera.OneShot(Mathf.RoundToInt(Mathf.Lerp(30, 150, ((float) vitaPinata + 1) / intervalloVita.y)) / 100f);

            // Suona suono bastonata casuale
            int suoneVari = suoniBastonate.Length;

            if (suoneVari > 0)
            {
                if (suonoEscluso == -1)
                {
                    // Integer Random.Range excludes the upper bound, so the index stays inside
                    // suoniBastonate.
                    int indiceSuono = Random.Range(0, suoniBastonate.Length);

                    // Evita la ripetizione tra suoni
                    if (suonoEscluso == indiceSuono)
                    {
                        indiceSuono++;
                    }

                    suonoEscluso = indiceSuono;

                    AudioManager.Instance.Play(suoniBastonate[indiceSuono]);
                }
                else
                {
                    int indiceSuono = Random.Range(0, suoniBastonate.Length - 1);
                   
                    // Evita la ripetizione tra suoni
                    if (suonoEscluso == indiceSuono)
                    {
                        indiceSuono++;
                    }

                    suonoEscluso = indiceSuono;

                    AudioManager.Instance.Play(suoniBastonate[indiceSuono]);
                }
            }
        }

        // Reached whenever life is zero, including for a pinata that was already at zero.
        if (vitaPinata == 0)
            Esplodi();
        else
        {
            // Candy 0 drops at the hit point; the swap that follows makes candies 0 and 1 take
            // turns as the first drop on successive hits.
            caramelle[0].transform.parent = null;
            caramelle[0].transform.position = posizione;
            caramelle[0].Spawna();

            CaramellaPinata caramella0 = caramelle[0];
            caramelle[0] = caramelle[1];
            caramelle[1] = caramella0;

            // The random z term pushes along the world z axis by up to potenzaTorque either way;
            // applying the impulse at the hit point rather than the centre also spins the body.
            myRigidbody.AddForceAtPosition(direzione.normalized * potenzaBastonata + new Vector3(0, 0, potenzaTorque * Random.Range(-1f, 1f)), posizione, ForceMode.Impulse);

            int numZero = 0;

            // Thresholds use sixths of y minus x, not of the life itself. Example with x 10 and y
            // 22: a sixth is 2, so this first colour step fires at life 11, candy 1 drops from
            // life 10, candy 2 from 8, and the later steps fire at lives 5 and 3. The comparison
            // is exact on a float, so a step only fires when its multiple is a whole number.
            if (vitaPinata - 1 == (((float) intervalloVita.y - intervalloVita.x) / 6f) * 5f)
            {
                // The burst is parented to candy 0, which after the swap is the one that drops on
                // the next hit.
                ParticleSystem myParticella = Instantiate(particellaEsplosione, caramelle[0].transform);
                ParticleSystem.MainModule main = myParticella.main;

                // A single-colour start takes the colour directly; for a random-between-gradients
                // start only the minimum gradient is replaced, with two keys of the same colour at
                // times equal to its brightest channel and 1.
                if (main.startColor.mode == ParticleSystemGradientMode.Color)
                {
                    main.startColor = colori[0];
                }
                else if (main.startColor.mode == ParticleSystemGradientMode.RandomColor)
                {
                    ParticleSystem.MinMaxGradient randomGradient = main.startColor;

                    Gradient gradient = randomGradient.gradientMin;

                    gradient.colorKeys = new GradientColorKey[2] { new GradientColorKey(colori[0], colori[0].maxColorComponent), new GradientColorKey(colori[0], 1) };

                    randomGradient.gradientMin = gradient;
                    main.startColor = randomGradient;
                }

                particella.startColor = colori[0];
                if (trail != null)
                    trail.material.color = colori[0];

                materialePinata.color = colori[0];

                // The colour just applied came from slot 0; the step then advances, wrapping to 0
                // past the end, and copies the next palette colour into slot 0.
                coloreAttuale++;

                if (coloreAttuale >= colori.Length)
                    coloreAttuale = 0;

                colori[numZero] = colori[coloreAttuale];
            }

            // Candies 1 and 2 start dropping on every hit once life falls below five sixths and
            // four sixths of the span. The colour steps below keep numZero at 0, so that each one
            // takes the next of the three candies and palette slots 0 to 2.
            if (vitaPinata <= (((float) intervalloVita.y - intervalloVita.x) / 6f) * 5f)
            {
                caramelle[1].transform.parent = null;
                caramelle[1].transform.position = posizione;
                caramelle[1].Spawna();
            }

            if (vitaPinata <= (((float) intervalloVita.y - intervalloVita.x) / 6f) * 4f)
            {
                caramelle[2].transform.parent = null;
                caramelle[2].transform.position = posizione;
                caramelle[2].Spawna();
            }

            // Second colour step, checked against the life before this hit; it paints with the
            // colour the first step advanced to and stores the following one in slot 1.
            if (vitaPinata + 1 == (((float) intervalloVita.y - intervalloVita.x) / 6f) * 3f)
            {
                ParticleSystem myParticella = Instantiate(particellaEsplosione, caramelle[numZero + 1].transform);

                ParticleSystem.MainModule main = myParticella.main;

                if (main.startColor.mode == ParticleSystemGradientMode.Color)
                {
                    main.startColor = colori[coloreAttuale];
                }
                else if (main.startColor.mode == ParticleSystemGradientMode.RandomColor)
                {
                    ParticleSystem.MinMaxGradient randomGradient = main.startColor;

                    Gradient gradient = randomGradient.gradientMin;

                    gradient.colorKeys = new GradientColorKey[2] { new GradientColorKey(colori[coloreAttuale], colori[coloreAttuale].maxColorComponent), new GradientColorKey(colori[coloreAttuale], 1) };

                    randomGradient.gradientMin = gradient;
                    main.startColor = randomGradient;
                }

                particella.startColor = colori[coloreAttuale];
                if (trail != null)
                    trail.material.color = colori[coloreAttuale];

                materialePinata.color = colori[coloreAttuale];

                coloreAttuale++;

                if (coloreAttuale >= colori.Length)
                    coloreAttuale = 0;

                colori[numZero + 1] = colori[coloreAttuale];
            }

            
            // Third and last colour step; it paints with the current colour without advancing
            // coloreAttuale or rewriting a palette slot.
            if (vitaPinata + 1 == (((float) intervalloVita.y - intervalloVita.x) / 6f) * 2f)
            {
                ParticleSystem myParticella = Instantiate(particellaEsplosione, caramelle[numZero + 2].transform);

                ParticleSystem.MainModule main = myParticella.main;

                if (main.startColor.mode == ParticleSystemGradientMode.Color)
                {
                    main.startColor = colori[coloreAttuale];
                }
                else if (main.startColor.mode == ParticleSystemGradientMode.RandomColor)
                {
                    ParticleSystem.MinMaxGradient randomGradient = main.startColor;

                    Gradient gradient = randomGradient.gradientMin;

                    gradient.colorKeys = new GradientColorKey[2] { new GradientColorKey(colori[coloreAttuale], colori[coloreAttuale].maxColorComponent), new GradientColorKey(colori[coloreAttuale], 1) };

                    randomGradient.gradientMin = gradient;
                    main.startColor = randomGradient;
                }

                particella.startColor = colori[coloreAttuale];
                if (trail != null)
                    trail.material.color = colori[coloreAttuale];

                materialePinata.color = colori[coloreAttuale];

                numZero = 2;
            }
        }

        // Hits stay locked for tempoHit seconds, during which Update drives the zoom from the rope
        // point.
        yield return new WaitForSeconds(tempoHit);

        isColpendo = false;
    }

    /// <summary>
    /// Candies are released where they are, without the repositioning used for single drops, and
    /// disabling the collider takes the pinata out of collisions and raycasts until
    /// ResettaCoroutine turns it back on.
    /// </summary>
    void Esplodi()
    {
        caramelle[0].Spawna();
        caramelle[1].Spawna();
        caramelle[2].Spawna();

        myCollider.enabled = false;

        // Animazione pulsante resetta
        if (pulsanteResetta != null && !(pulsanteResetta.isAppearing || pulsanteResetta.isDisappearing))
        {
            pulsanteResetta.gameObject.SetActive(true);
            pulsanteResetta.Appari();
            StartCoroutine(UiManager.Instance.AbilitaDopoTreSecondi());
        }
    }

    public void Resetta()
    {
        if (!isResettando)
            StartCoroutine(ResettaCoroutine());
    }

    IEnumerator ResettaCoroutine()
    {
        isResettando = true;
        coloreAttuale = 0;
        // Restores the three working palette slots, changed by the colour steps, from the reserve
        // slots 4 to 6.
        colori[0] = colori[4];
        colori[1] = colori[5];
        colori[2] = colori[6];

        myCollider.enabled = true;
        myRigidbody.velocity = Vector3.zero;
        myRigidbody.angularVelocity = Vector3.zero;
        // Kinematic so the iTween move is not fought by gravity or leftover forces; physics
        // resumes after the wait.
        myRigidbody.isKinematic = true;

        iTween.MoveTo(gameObject, posizioneIniziale, 0.05f);
        // Integer range with x inclusive and y exclusive, so x 10 and y 22 gives a life from 10 to
        // 21.
        vitaPinata = Random.Range(intervalloVita.x, intervalloVita.y);

        caramelle[0].Ricicla();
        caramelle[1].Ricicla();
        caramelle[2].Ricicla();

        if (trail != null)
            trail.emitting = false;

        particella.Stop();

        // Disabilita Buttone Resetta
        if (pulsanteResetta != null && pulsanteResetta.gameObject.activeSelf)
        {
            pulsanteResetta.Scompari();
        }


        // For this half second hits are ignored and the body stays kinematic while the move tween
        // finishes.
        yield return new WaitForSeconds(0.5f);

        ColoraPinata();
        shakerTelecamera.OneShot(2f);
        myRigidbody.isKinematic = false;
        // The base field of view is taken after the wait, so it reflects the camera's value at
        // that moment.
        fovInizialeCamera = telecamera.fieldOfView;
        fovFinaleCamera = Mathf.Max(40, fovInizialeCamera - differenzaFovCamera);
        isResettando = false;
    }

    void Update()
    {
        if (isColpendo)
        {
            // Mathf.Lerp clamps, so the rope point's local z maps 0 or less to the base and 1 or
            // more to the zoomed field of view.
            telecamera.fieldOfView = Mathf.Lerp(fovInizialeCamera, fovFinaleCamera, puntoInizialeCorda.localPosition.z);
        }
        else
        {
            // Closes 30 percent of the remaining gap each frame, so the ease back runs faster at
            // higher frame rates.
            telecamera.fieldOfView = Mathf.Lerp(telecamera.fieldOfView, fovInizialeCamera, 0.3f);
        }
    }

}
