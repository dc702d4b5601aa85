using UnityEngine;

/// <summary>
/// A slot of the cookie box: its place in the box (posizione, offset, rotazione) and the cookie it
/// holds once one is let go inside its trigger.
/// </summary>
public class IncavoBiscotti : MonoBehaviour
{
    [Header("Aassegnazione")] 
    public int biscottiMassimi = 5;
    public float velocitaSputo = 10;
    
    [OnValueChanged(nameof(AggiornaTipo))] public TipoBiscotto tipoBiscotto = TipoBiscotto.Stella;
    [ReadOnly] public int biscottiContenuti = 0;
    [Header("Suono sputo")] 
    public AudioClip suonoSputo;

    public ControllerBiscottiNatale controller;

    public MeshFilter meshIcona;
    public Transform limitePosizioniDaAssumere_A;
    public Transform limitePosizioniDaAssumere_B;

    public Vector3 posizione;
    public Vector3 dimensione;
    public Vector3 rotazione;
    public Vector3 offset;
    public Color color;

    public Transform parent;

    public bool puoContenereBiscotto;
    public BiscottoNatalizio biscotto;
    public GameObject guida;

    /// <summary>
    /// Setta l'altezza dell'incavoTaglio
    /// </summary>
    /// <param name="y"> nuova Y</param>
    /// <returns>ritorna this</returns>
    public IncavoBiscotti setAltezzaTaglio(float y)
    {
        posizione.y = y;
        return this;
    }

    public IncavoBiscotti setOffset(float y)
    {
        // Stores the slot offset 0.45 below the given height. For example, y = 0.5 gives offset.y
        // = 0.05.
        offset.y = y - 0.45f;
        return this;
    }

    public void alpha(bool valore)
    {
        // The guide mesh is toggled only inside the editor. In a build the call does nothing.
        if (Application.isEditor)
        {
            guida.GetComponent<MeshRenderer>().enabled = valore;
        }
    }

    public void AggiornaTipo()
    {
        CambiaTipo(tipoBiscotto);
    }
    
    public void CambiaTipo(TipoBiscotto tipo)
    {
        tipoBiscotto = tipo;
        if(tipo==TipoBiscotto.@null)
        {
            gameObject.layer = 6;
            GetComponent<MeshRenderer>().enabled = false;
        }
        meshIcona.mesh = controller.GetMesh(tipo);
    }
    
    /// <summary>
    /// Runs every physics step while a collider stays inside, so a cookie taken here is turned
    /// inert, or it would be taken again next step.
    /// </summary>
    public void OnTriggerStay(Collider collider)
    {
        if (tipoBiscotto == TipoBiscotto.@null)
            return;
        if (collider.gameObject.tag != "biscotto")
            return;
        BiscottoNatalizio biscotto = collider.gameObject.GetComponent<BiscottoNatalizio>();
        // Only active cookies the finger has let go are taken; others can rest in the slot untouched.
        if (biscotto == null || !biscotto.IsAttivo() || biscotto.draggable.IsDragged())
            return;
        // A @null cookie empties the slot for good: later calls return at the first check.
        if(biscotto.tipo==TipoBiscotto.@null)
        {
            tipoBiscotto = TipoBiscotto.@null;
            gameObject.layer = 6;
            GetComponent<MeshRenderer>().enabled = false;
        }
        else
        {
            // The slot takes the type of the last cookie, and the count is not checked against
            // biscottiMassimi.
            tipoBiscotto = biscotto.tipo;
            biscottiContenuti++;
        }
        // The cookie stays in the slot, inert, and the box checks whether the round is over.
        puoContenereBiscotto = true;
        this.biscotto = biscotto;
        biscotto.SetAttivo(false);
        GetComponent<AudioSource>().PlayOneShot(suonoSputo);
        // Refreshes the icon mesh for the new type.
        CambiaTipo(tipoBiscotto);
        controller.ControllaScatolaConclusa();
    }
}
