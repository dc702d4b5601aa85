using UnityEngine;

public class Pannocchia : MonoBehaviour
{
    public GameObject foglie;
    public Touchable touchable;
    public ChiccoMais[] chicchi;

    [SerializeField][ButtonInspector]
    private bool inspector_bottone_12;
        
    /// <summary>
    /// Gathers the kernels of the cob.
    /// </summary>
    public void PrendiChicchiIniziali()
    {
        chicchi = GetComponentsInChildren<ChiccoMais>();
    }

    /// <summary>
    /// With popping on (crea), the next kernel still on the cob pops: its popcorn shows there
    /// (Esplodi) and flies off spinning and fading (Inizializza).
    /// </summary>
    public void CreaPopcorn(bool crea)
    {
        int indice = System.Array.FindIndex(chicchi, c => c != null);
        if (!crea || indice < 0)
            return;
        chicchi[indice].Esplodi();
        chicchi[indice].Inizializza();
        chicchi[indice] = null;
    }

    public void Inizializza()
    {

        PrendiChicchiIniziali();
        // Kernels are gathered before each one is initialised. Array.ForEach throws if chicchi is
        // null.
        System.Array.ForEach(chicchi, x => x.Inizializza());
    }

    private void DisattivaFoglie()
    {
    }
}
