using UnityEngine;
public class FacciaRubik : MonoBehaviour {
    /// <summary>
    /// Set per face in the Inspector.
    /// </summary>
    public Direzione direzione;
    /// <summary>
    /// The colour the face shows.
    /// </summary>
    public ColoreRubik colore;
}
