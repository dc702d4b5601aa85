using UnityEngine;

public class IncavoJackAudio : MonoBehaviour
{
    public ColoreCavetto colore;
    public bool occupato;
    public Transform posizioneIncavo;
    public ControllerJackAudio controller;
    
    public MeshRenderer mesh;
    public Touchable touchable;
    [ReadOnly] public TestaJackAudio cavettoInserito;

    
    public void Inizializza(ColoreCavetto colore)
    {
        this.colore = colore;
    }
    
    private void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Assumes cavettoInserito was set before the touch enters; the controller is told the colour,
    /// not the plug.
    /// </summary>
    public void OnEnter(Tocco tocco)
    {
        cavettoInserito.Inserito(true);
        controller.AggiuntaCavetto(colore);
    }

    /// <summary>
    /// Mirrors OnEnter so the controller can keep its count of plugs per colour.
    /// </summary>
    public void OnExit(Tocco tocco)
    {
        cavettoInserito.Inserito(false);
        controller.RimozioneCavetto(colore);
    }
    
    public void CustomUpdate()
    {
    }
}
