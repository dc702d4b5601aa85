using System;
using UnityEngine;

public class FpsCounter : MonoBehaviour
{
    private void Update()
    {
    }

    private void Aggiorna()
    {
    }

    private void OnGUI()
    {
    }

    [Tooltip("Ogni quanto viene aggiornato il testo")]
    [Range(0f, 1f)]
    public float sogliaTimer;

    /// <summary>
    /// Per the tooltip, values are adjusted against 60 fps, so 30 fps would count as half.
    /// </summary>
    [Tooltip("Valori FPS regolati sulla base di 60fps")]
    public bool normalizzaFPS;

    [Tooltip("Vengono mostrati gli FPS?")]
    public bool mostraFPS;

    [Tooltip("Vengono mostrati i millisecondi di gioco?")]
    public bool mostraMillisecondi;

    [EnableIf("EsponiDebugEditor")]
    [RangeStackable(1f, 4f)]
    public float percentualeGrandezzaFont;

    [Tooltip("Quando la scritta viene aggiornata, richiama questi eventi in caso si voglia trasmettere la scritta altrove")]
    public UnityEventStringa eventoAggiornaScritta;

    [ReadOnly]
    public int fps;

    /// <summary>
    /// Unlike fps, not marked ReadOnly, so it stays editable in the Inspector.
    /// </summary>
    public int fpsNormalizzati;

    private float timer;

    private string stringaFps;

    private string stringaMillisecondi;
}
