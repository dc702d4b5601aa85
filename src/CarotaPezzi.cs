using UnityEngine;
public class CarotaPezzi : MonoBehaviour {

    /// <summary>
    /// Public array that is filled in the Inspector, one element per piece.
    /// </summary>
    public Rigidbody[] pezziCarota;

    /// <summary>
    /// The carrot falls apart where it was cut: every piece is let go and pushed away from that
    /// point, and the pieces are cleared after five seconds.
    /// </summary>
    public void TaglioCarota(Vector3 posizione) {
        foreach (Rigidbody pezzo in pezziCarota) {
            pezzo.isKinematic = false;
            pezzo.AddForce((pezzo.transform.position - posizione).normalized * 2f, ForceMode.Impulse);
        }
        Destroy(gameObject, 5f);
    }

}
