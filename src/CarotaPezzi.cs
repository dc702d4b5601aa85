using UnityEngine;
public class CarotaPezzi : MonoBehaviour {

    /// <summary>
    /// Public array that is filled in the Inspector, one element per piece.
    /// </summary>
    public Rigidbody[] pezziCarota;

}
