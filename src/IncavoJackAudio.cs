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
    /// not the plug. Only the plug in hand goes in, and only into a socket of its colour.
    /// </summary>
    public void OnEnter(Tocco tocco)
    {
        if (!cavettoInserito.isInMano || cavettoInserito.coloreCavetto != colore)
            return;
        cavettoInserito.Inserito(true);
        cavettoInserito.incavo = this;
        controller.AggiuntaCavetto(colore);
    }

    /// <summary>
    /// Mirrors OnEnter so the controller can keep its count of plugs per colour.
    /// </summary>
    public void OnExit(Tocco tocco)
    {
        if (!cavettoInserito.isInMano || cavettoInserito.coloreCavetto != colore)
            return;
        cavettoInserito.Inserito(false);
        cavettoInserito.incavo = null;
        controller.RimozioneCavetto(colore);
    }
    
    /// <summary>
    /// Called by the controller every frame: the socket is taken while its plug is in it; while
    /// free, its plug-to-be is the one in hand, which OnEnter plugs in.
    /// </summary>
    public void CustomUpdate()
    {
        occupato = cavettoInserito != null && cavettoInserito.incavo == this;
        if (occupato)
            return;
        foreach (TestaJackAudio testa in controller.teste)
            if (testa.isInMano) cavettoInserito = testa;
    }

    /// <summary>
    /// Lets the plug out of this socket (inserito false) or keeps it marked in.
    /// </summary>
    public void RilasciaJack(TestaJackAudio testa, bool inserito)
    {
        testa.Inserito(inserito);
        testa.incavo = null;
        occupato = false;
    }
}
