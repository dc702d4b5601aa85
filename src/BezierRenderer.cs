/*
 * Draws the CurvaBezier curve into a LineRenderer by passing both to curva.Disegna along with
 * risoluzioneLinea. Drawing happens once at Start, on every LateUpdate, or on demand through
 * Disegna; ExecuteAlways makes these callbacks run in edit mode too.
 */
using UnityEngine;

[ExecuteAlways]
[AddComponentMenu("Curva bezier/Bezier renderer")]
public class BezierRenderer : MonoBehaviour
{
    [Header("Attiva o disattiva:")]
    [Tooltip("Attiva il rendering onStart")]
    public bool onStart = false;
    [Tooltip("Attiva il rendering in continuo")]
    public bool onUpdate = false;

    [Header("Risoluzione:")]
    [Tooltip("Risoluzione della linea, più risoluzione indica più righe per disegnarla")]
    public int risoluzioneLinea = 50;

    [Header("Reference:")]
    [Tooltip("LineRenderer utilizzato per disegnare")]
    public LineRenderer lineRenderer;
    public CurvaBezier curva;

    private void Start()
    {
        // Runs before the onStart check, so the width is forced to 0.2 even when nothing is drawn.
        lineRenderer.widthMultiplier = 0.2f;

        if(onStart)
        {
            Disegna();
        }
    }

    private void LateUpdate()
    {
        if(onUpdate)
        {
            Disegna();
        }
    }

    public void Disegna()
    {
        curva.Disegna(lineRenderer, risoluzioneLinea);
    }

    private void Reset()
    {
        lineRenderer = GetComponent<LineRenderer>();
        curva = GetComponent<CurvaBezier>();
    }
}
