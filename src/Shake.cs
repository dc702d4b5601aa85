/*
 * Kicks every rigidbody in rigid with a random force and a mostly negative-z spin. SetRigidbody
 * fills the array first, either directly or from game objects.
 */
using UnityEngine;

public class Shake : MonoBehaviour
{
    public float tempoShake = 5f;
    public float potenzaShake = 300;
    public Rigidbody[] rigid;


    public void Scuoti()
    {
        for (int i = 0; i < rigid.Length; i++)
        {
            // x and z fall in ±potenzaShake, while y runs from 5.5 to 5.5 plus potenzaShake, so
            // the push is mostly upward.
            Vector3 force = new Vector3(
                Random.Range(-1f, 1f) * potenzaShake, 
                5.5f + Random.Range(0f, 1f) * potenzaShake, 
                Random.Range(-1f, 1f) * potenzaShake);

            // z ranges from −3 to −3.35 and x and y from 0 to −0.35, all scaled by potenzaShake.
            Vector3 rotazioneCalcio = new Vector3(
                0f - Random.Range(0, 0.5f) * 0.7f,
                0f - Random.Range(0, 0.5f) * 0.7f,
                -3 - Random.Range(0, 0.5f) * 0.7f) * potenzaShake;

            rigid[i].AddForce(force);

            // The angular speed limit is lifted, a mass-scaled upward push is added, then the
            // limit stays lifted for the torque impulse.
            rigid[i].maxAngularVelocity = Mathf.Infinity;
            // For a mass of 4 this gives 2 × 10 × 4 = 80 along the object's up axis.
            rigid[i].AddForce(transform.up * 1 * Mathf.Sqrt(rigid[i].mass) * 10 * rigid[i].mass);

            rigid[i].AddTorque(rotazioneCalcio, ForceMode.Impulse);
        }
    }

    public void SetRigidbody(Rigidbody[] myRigid)
    {
        rigid = myRigid;
    }
    
    public void SetRigidbody(GameObject[] myRigid)
    {
        rigid = new Rigidbody[myRigid.Length];
        for (int i = 0; i < myRigid.Length; i++)
        {
            // An object without a Rigidbody leaves a null entry here.
            rigid[i] = myRigid[i].GetComponent<Rigidbody>();
        }
    }
}
