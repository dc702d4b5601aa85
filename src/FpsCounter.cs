using System;
using UnityEngine;

public class FpsCounter : MonoBehaviour
{
    /// <summary>
    /// Refreshes the text every sogliaTimer seconds of real time.
    /// </summary>
    private void Update()
    {
        timer += Time.unscaledDeltaTime;
        if (timer < sogliaTimer) return;
        timer = 0f;
        Aggiorna();
    }

    /// <summary>
    /// Reads the frame rate of the last frame, normalised as a percentage of 60 fps (30 fps gives
    /// 50), writes the texts and hands the shown text to eventoAggiornaScritta.
    /// </summary>
    private void Aggiorna()
    {
        float secondi = Time.unscaledDeltaTime;
        fps = secondi > 0f ? Mathf.RoundToInt(1f / secondi) : 0;
        fpsNormalizzati = Mathf.RoundToInt(fps * 100f / 60f);
        stringaFps = "FPS: " + (normalizzaFPS ? fpsNormalizzati : fps);
        stringaMillisecondi = (secondi * 1000f).ToString("0.0") + " ms";
        string scritta = (mostraFPS ? stringaFps : "") + (mostraFPS && mostraMillisecondi ? " " : "") + (mostraMillisecondi ? stringaMillisecondi : "");
        if (eventoAggiornaScritta != null) eventoAggiornaScritta.Invoke(scritta);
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
