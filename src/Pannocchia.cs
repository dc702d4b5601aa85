using UnityEngine;

public class Pannocchia : MonoBehaviour
{
    public GameObject foglie;
    public Touchable touchable;
    public ChiccoMais[] chicchi;

    [SerializeField][ButtonInspector]
    private bool inspector_bottone_12;
        
    public void PrendiChicchiIniziali()
    {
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
