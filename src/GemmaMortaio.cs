using UnityEngine;

public class GemmaMortaio : MonoBehaviour
{
    public int vitaIniziale;
    public bool isRiducibileInPolvere;
    /// <summary>
    /// This only matters for gems that turn to dust, so the Inspector enables it only while
    /// isRiducibileInPolvere is set.
    /// </summary>
    [EnableIf("isRiducibileInPolvere")]
    public float raggioSpargimento;
    public Rigidbody myRigid;
    public MeshRenderer meshRenderer;
    public Collider myCollider;
    public string tagPestello;
    public AudioClip suonoRotto;
    /// <summary>
    /// Each ButtonInspector names the method its Inspector button calls. The bool itself holds no
    /// data.
    /// </summary>
    [ButtonInspector("Colora Children", "ColoraChildren")]
    [SerializeField]
    private bool inspector_bottone_111;
    [Space(5f)]
    public Material materialeDaColorare;
    public Material materialeDaColorarePolverina;
    [SerializeField]
    [ButtonInspector("Prendi Children", "PrendiChildren")]
    private bool inspector_bottone_1311;
    [Space(5f)]
    [ButtonInspector("Imposta", "Imposta")]
    [SerializeField]
    private bool inspector_bottone_11;
    [SerializeField]
    [ButtonInspector("Rompi", "Rompi")]
    private bool inspector_bottone_12;
    public GameObject[] figli;
    [SerializeField]
    [ReadOnly]
    private int colpi;
    public void ColoraChildren()
    {
    }

    /// <summary>
    /// The pieces (figli) wait hidden until the gem breaks.
    /// </summary>
    private void Start()
    {
        foreach (GameObject figlio in figli)
            figlio.SetActive(false);
    }

    /// <summary>
    /// The gem turns to powder: the mortar's next powder comes out where it was, scattered within
    /// raggioSpargimento, in materialeDaColorarePolverina.
    /// </summary>
    private void SpargiPolverina()
    {
        ControllerMortaio mortaio = FindObjectOfType<ControllerMortaio>();
        if (mortaio.indicePolverinaCreata >= mortaio.listaPolverine.Length)
            return;
        GameObject polverina = mortaio.listaPolverine[mortaio.indicePolverinaCreata++];
        Vector2 spargimento = Random.insideUnitCircle * raggioSpargimento;
        polverina.transform.position = transform.position + new Vector3(spargimento.x, 0f, spargimento.y);
        polverina.GetComponent<Renderer>().material = materialeDaColorarePolverina;
        polverina.SetActive(true);
    }

    private void Imposta()
    {
    }

    /// <summary>
    /// The gem breaks with suonoRotto: its pieces take its place in the mortar, or its powder if it
    /// turns to powder.
    /// </summary>
    public void Rompi()
    {
        AudioManager.Instance.Play(suonoRotto);
        if (isRiducibileInPolvere)
            SpargiPolverina();
        foreach (GameObject figlio in figli)
        {
            figlio.transform.SetParent(transform.parent);
            figlio.SetActive(true);
        }
        gameObject.SetActive(false);
    }

    public void PrendiChildren()
    {
    }

    /// <summary>
    /// Each blow of the pestle counts; the gem breaks at vitaIniziale blows.
    /// </summary>
    private void OnCollisionEnter(Collision collisione)
    {
        if (collisione.gameObject.CompareTag(tagPestello) && ++colpi >= vitaIniziale)
            Rompi();
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, not during play.
    /// </summary>
    private void Reset()
    {
    }
}
