using UnityEngine;

public class PufferBall : MonoBehaviour
{
    public Transform startPoint; // Punto di partenza
    public Transform endPoint;   // Punto di arrivo
    public LineRenderer linea;    // Riferimento al LineRenderer

    /// <summary>
    /// Each frame the line runs from this object's current position to endPoint; startPoint is
    /// never read.
    /// </summary>
    void Update()
    {
        // Aggiorna la posizione della linea
        linea.SetPosition(0, transform.position); // Primo punto
        linea.SetPosition(1, endPoint.position);  // Secondo punto
    }
}
