/*
 * Pushes each rigidbody staying in the trigger away from this object.
 */
using UnityEngine;


public class RepelliRigidbody : MonoBehaviour
{

    public float potenzaRepulsione;
    public float potenzaMassima;

    public void OnTriggerStay(Collider other)
    {
        Vector3 distanzaTraLaPietra = other.transform.position - transform.position;
        // Strength scales with 1/distance, capped at potenzaMassima: at distance 0.5, 1/0.5 = 2,
        // capped to 1.5 if that is the maximum.
        other.GetComponent<Rigidbody>()?.AddForce(distanzaTraLaPietra.normalized * (potenzaRepulsione * (1 / distanzaTraLaPietra.magnitude > potenzaMassima ? potenzaMassima : 1 / distanzaTraLaPietra.magnitude)) * Time.deltaTime * 1000);
    }
}
