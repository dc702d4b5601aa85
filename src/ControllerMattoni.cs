using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bricks toy's controller, which every brick (Mattone) keeps a reference to: the wall's free
/// slots, and how near a slot a brick must be let go to be cemented into it.
/// </summary>
public class ControllerMattoni : MonoBehaviour
{
    public List<Transform> incavi = new List<Transform>();
    public float distanzaIncavo;

    /// <summary>
    /// A free slot within distanzaIncavo of the position, taken off the free ones; null if none.
    /// </summary>
    public Transform PrendiIncavo(Vector3 posizione)
    {
        foreach (Transform incavo in incavi)
            if (Vector3.Distance(incavo.position, posizione) < distanzaIncavo)
            {
                incavi.Remove(incavo);
                return incavo;
            }
        return null;
    }
}
