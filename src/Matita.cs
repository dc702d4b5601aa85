/*
 * Runs the pencil-sharpener minigame. Dragging a touch around centroAngolo turns the pencil
 * container, and the turning is added to girataAttuale until it passes 700, when Tempera counts
 * one sharpened pencil and shortens it. Gira needs Tocca first so that oldTocco holds a start
 * point. It compares each kept touch with that snapshot and refreshes it only after a turn of more
 * than 2 degrees. On the third sharpening the score reads 30/30, the next scene is asked for and
 * the camera is moved. MettiMatita and TogliMatita slide the pencil in and out with LeanTween and
 * call GiocoManager when each slide ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class Matita : MonoBehaviour
{
    public Transform manico;
    public Transform ombraMatita;
    public Transform containerMatita;
    [Range(0.2f, 1)] public float lunghezza;
    public ParticleSystem particelle;
    public float modificatoreVolume;
    public AudioClip[] suoniTempera;
    public Transform centroAngolo;
    public float modificatoreRotazione;
    public float deltaTocco;
    public Tocco oldTocco;
    public float oldDeltaTocco;
    public float angolo;
    public float maxGirata;
    public float girataAttuale;
    public bool matitaInserita;
    float angoloTempera;
    public float sogliaTempera;
    public Transform telecamera;
    public Transform posCameraInizio;
    public Transform posCameraFine;
    public Text scrittaPunti;
    public int matiteAppuntite;
    bool istruzioniAttive;
    [Range(0.7f, 2)] public float lunghezzaNormalizzata;

    [Header("Animaz matita")]
    public Transform matitaNelTemperino;
    [Header("Matita fuori")]
    public Transform matitaFuoriDalTemperino;
    public float velocitaInserimento;
    public float velocitaUscita;
    public AnimationCurve curvaInserimento;
    public AnimationCurve curvaUscita;


    public GameObject istruzioni;

    void Update()
    {
        // While the mouse button is held nothing below runs, so the debug key, the instructions
        // and the pencil's length only update between presses.
        if (Input.GetMouseButton(0)) return;

        if (Input.anyKey) istruzioni.SetActive(false);


        if (Input.GetKeyDown(KeyCode.A))
        {
            Tempera(klo());
        }

        if (matitaInserita && matiteAppuntite < 3)
        {                                                                      
            manico.localScale = Vector3.Lerp(manico.localScale, new Vector3(1, -100, 1), .02f / matiteAppuntite);

            manico.localScale = new Vector3(1, lunghezza, 1);

        }
        else if (matitaInserita && matiteAppuntite >= 3)
        {
            if (lunghezza > 0.3f)
            {
                // Shrinks the handle by 3 units of scale per second, so from 1 it reaches 0.3 in
                // about 0.23 seconds.
                lunghezza -= Time.deltaTime * 3;

                manico.localScale = new Vector3(1, lunghezza, 1);
                // The shadow length follows the handle: lunghezza 1 gives 6, and lunghezza 0.3
                // gives Lerp(6, 3.5, 0.7) = 4.25.
                float lunghezzaOmbra = Mathf.Lerp(6f, 3.5f, 1 - lunghezza);
                ombraMatita.localScale = new Vector3(lunghezzaOmbra, 0.25f, 1);
            }
            else if (lunghezza <= 0.2f)
            {
                TogliMatita();
            }
        }
    }


    /// <summary>
    /// The touch as it is now: the touch system hands the same Tocco every frame, so keeping the
    /// object itself would keep no old position.
    /// </summary>
    static Tocco Istantanea(Tocco tocco)
    {
        return new Tocco(tocco.tipoTocco) { posizioneMondo = tocco.posizioneMondo };
    }

    /// <summary>
    /// The pencil's angle now, for the debug sharpening.
    /// </summary>
    float klo()
    {
        return angolo;
    }

    void Tempera(float angle)
    {
        // Only turns near upright count: with sogliaTempera 60 the angle must lie between -30 and
        // 30 degrees.
        if (angle > sogliaTempera / 2 || angle < -sogliaTempera / 2) return;

        if (girataAttuale < 700 && !particelle.isPlaying)
        {
            particelle.Play();
        }
        else if (girataAttuale >= 700)
        {
            particelle.Stop();
            AudioManager.Instance.Play(suoniTempera[UnityEngine.Random.Range(0, suoniTempera.Length)], volume: 0.4f);
            // The cut gets smaller with each sharpening: with lunghezzaNormalizzata 1.1, the first
            // takes 1.1/1, the second 1.1/11 = 0.1 and the third 1.1/21 ≈ 0.05.
            lunghezza -= lunghezzaNormalizzata / (10 * matiteAppuntite + 1);
            matiteAppuntite++;
            girataAttuale = 0;

            // Each pencil is worth 10 of 30 points, so the third sharpening writes 30/30 and ends
            // the minigame below.
            scrittaPunti.text = (matiteAppuntite * 10) + "/30";

            if (scrittaPunti.text.Equals("30/30"))
            {
                FindObjectOfType<SceneChanger>().prossimaScena();
                FindObjectOfType<Telecamera>().posLerp(posCameraInizio, posCameraFine);
                GetComponent<Matita>().enabled = false;
            }
        }

    }


    public void Tocca(Tocco tocco)
    {
        oldTocco = Istantanea(tocco);
    }

    public void Gira(Tocco tocco)
    {

        if (tocco.tipoTocco == Tocco.TipoTocco.Keep)
        {
            Vector3 bersaglio = tocco.posizioneMondo - centroAngolo.position;

            // Signed angle in the screen plane from the pivot's up axis to the finger, used to
            // turn the container.
            angolo = Vector3.SignedAngle(centroAngolo.up, bersaglio, Vector3.forward);

            containerMatita.rotation = Quaternion.Euler(0, 0, angolo);

            // A turn counts only once the finger has moved more than 2 degrees around the pivot
            // since the last snapshot, so tiny jitters add nothing to girataAttuale.
            if ((Vector3.Angle(oldTocco.posizioneMondo - centroAngolo.position, tocco.posizioneMondo - centroAngolo.position) > 2 || Vector3.Angle(oldTocco.posizioneMondo - centroAngolo.position, tocco.posizioneMondo - centroAngolo.position) < -2) && oldTocco.posizioneMondo != tocco.posizioneMondo)
            {

                float a = GeometryUtility.Area(centroAngolo.position, oldTocco.posizioneMondo, tocco.posizioneMondo);
                float angolo = 2 * Mathf.Asin(Mathf.Sqrt(a));
                girataAttuale += angolo;
                Tempera(Vector3.SignedAngle(centroAngolo.up, oldTocco.posizioneMondo - centroAngolo.position, Vector3.forward));
                oldTocco = Istantanea(tocco);
            }
        }
        else if (tocco.tipoTocco == Tocco.TipoTocco.Release)
        {
            oldTocco = Istantanea(tocco);
            containerMatita.rotation = Quaternion.Euler(0, 0, 0);
        }
    }

    public void MettiMatita()
    {
        matitaInserita = true;
        LeanTween.moveLocalY(containerMatita.gameObject, 0.01f, velocitaInserimento).setEase(curvaInserimento).setOnComplete(MatitaMessa);
    }

    void MatitaMessa()
    {
        FindObjectOfType<GiocoManager>().levaSchermoFinePartita();
    }

    public void TogliMatita()
    {
        // Cleared at once so that Update stops calling TogliMatita again on the following frames
        // while the pencil slides out.
        matitaInserita = false;
        LeanTween.moveLocalY(containerMatita.gameObject, 3, velocitaUscita).setEase(curvaUscita).setOnComplete(MatitaTolta);
    }

    void MatitaTolta()
    {
        FindObjectOfType<GiocoManager>().aggiungiSchermoFinePartita();
    }


}
