using UnityEngine;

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
    /// Runs every physics step while a collider stays inside, so each cookie must be destroyed here
    /// or it would be counted again next step.
    /// </summary>
    public void OnTriggerStay(Collider collider)
    {
        if (tipoBiscotto == TipoBiscotto.@null)
            return;
        if (collider.gameObject.tag != "biscotto")
            return;
        Biscotto biscotto = collider.gameObject.GetComponent<Biscotto>();
        // Only cookies flagged preSputo are taken; others can rest in the slot untouched.
        if (biscotto == null || !biscotto.preSputo)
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
        Destroy(biscotto.gameObject);
        GetComponent<AudioSource>().PlayOneShot(suonoSputo);
        // Refreshes the icon mesh for the new type.
        CambiaTipo(tipoBiscotto);
    }
}
