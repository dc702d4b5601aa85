using UnityEngine;

public class Fiammifero : MonoBehaviour
{
    /*
        0: testa non bruciata
        1: testa bruciata
    */
    [Range(0, 1)]
    public float bruciato = 0;
    public float velocitaBruciatura = 1;
    [Header("Non modificare")]
    public Draggable draggable;
    public Transform lookAtTarget;
    public ParticleSystem particellaFiammataIniziale;
    public ControllerFiammiferi controller;
    public GameObject fiamma;
    public Transform rotazioneCasuale;
    public TestaFiammifero testa;
    public AudioClip[] suoniFiammiferoAcceso;
    public LuceFiammiferi luce;
    public AudioSource suonoBruciando;
    public AudioClip suonoBruciatoInMano;
    public Transform[] ossa;
    private Material materiale;
    public SkinnedMeshRenderer meshRenderer;
    public Animation animazione;
    private float stepFiamma;
    private Vector3 posizioneFiammella;

    [HideInInspector]
    public bool acceso = false;

    /// <summary>Burnt substance read by the head's flame: the burnt fraction.</summary>
    public float sostanzaBruciata => bruciato;
    public float sostanzaMassima = 1;
    /// <summary>Rubbing speed used for lighting instead of the measured one, when positive.</summary>
    public float speedSandpapper;


    float intensitaLuceIniziale;

    bool canReset = true;

    [SerializeField]
    [ButtonInspector]

    bool inspector_bottone_34;
    // Start is called before the first frame update
    void Start()
    {
        materiale = meshRenderer.material;
        ImpostaFiamma();
        intensitaLuceIniziale = luce.luceFiammifero.intensity;
    }

    // Update is called once per frame
    public void Update()
    {
        if (acceso)
        {
            // Accumulates burn per second; at velocitaBruciatura 1 a lit match goes from 0 to 1 in
            // one second.
            bruciato += velocitaBruciatura * Time.deltaTime;

        }
        if (bruciato >= 1)
        {
            // A lit match reaching the cap plays the in-hand burn sound once and goes out.
            if (acceso)
            {
                AudioManager.Instance.Play(suonoBruciatoInMano);
                Spegni();
            }
            bruciato = 1;
            // A zero speed marks a match that has fully burned; Resetta checks for it.
            velocitaBruciatura = 0;
        }
        if (bruciato > 0)
        {
            // Example: stepEliminazione 1 gives 0.8^4 ≈ 0.41 scale for bones from index 2 on.
            float y = Mathf.Pow(testa.stepEliminazione * 0.8f, 4);
            ImpostaFiamma();

            for (int i = 2; i < ossa.Length; i++)
            {
                ossa[i].localScale = new Vector3(y, y, y);
            }
            materiale.SetFloat("_Bruciate", bruciato);
            meshRenderer.SetBlendShapeWeight(0, 100 * testa.stepEliminazione);
        }
    }

    private void ImpostaFiamma()
    {
        if (bruciato < 0.13f)
        {
            // Shrinks the flame bone as it burns: at bruciato 0 the scale is 1, and near 0.13 it
            // reaches (1 − 1.0)^4 ≈ 0. After that it collapses to zero.
            ossa[1].localScale = new Vector3(1f, Mathf.Pow(1 - (bruciato * 7.7f), 4), 1);
        }
        else
        {
            ossa[1].localScale = new Vector3(0, 0, 0);
        }
    }
    public void Accendi()
    {

        acceso = true;
        meshRenderer.enabled = true;
        canReset = false;
        particellaFiammataIniziale.Play();
        animazione.Play();
        luce.luceFiammifero.intensity = intensitaLuceIniziale;
        controller.CheckFiammiferiAccesi();
    }

    /// <summary>
    /// Called by the head when rubbing has lit it: strike sound, burning sound, then the lit state.
    /// </summary>
    public void Accendi(TestaFiammifero testa, float velocitaSfregamento)
    {
        AudioManager.Instance.Play(suoniFiammiferoAcceso);
        suonoBruciando.Play();
        Accendi();
    }

    /// <summary>
    /// Trigger contacts of the match and of its head: the head measures rubbing only while it is on
    /// the sandpaper, and a lit head keeps burning once off it.
    /// </summary>
    public void OnTriggerEnter(Collider collider)
    {
        testa.enabled = true;
    }

    public void OnTriggerExit(Collider collider)
    {
        if (!acceso) testa.enabled = false;
    }

    public void Spegni()
    {
        acceso = false;
        luce.luceFiammifero.intensity = 0;
        suonoBruciando.Stop();
        controller.CheckFiammiferiAccesi();
    }

    public void Resetta()
    {
        // Resets only a started match that has not been lit and is still burning. Accendi clears
        // canReset for good.
        if (bruciato != 0 && canReset && velocitaBruciatura != 0)
        {
            bruciato = 0;
            ossa[1].localScale = new Vector3(1, 1, 1);
            // posizioneFiammella is never set in this class, so the match snaps to its default
            // zero position.
            transform.localPosition = posizioneFiammella;
            meshRenderer.SetBlendShapeWeight(0, 0);
            testa.stepEliminazione = 1;
            animazione.Stop();
            materiale.SetFloat("_Bruciate", 0);
        }

    }
}
