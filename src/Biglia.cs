/*
 * One second after start a big marble gets the glass material and a random insert colour;
 * releasing a big marble whose vertical speed is below sogliaToccoFermo freezes it in place.
 */
using System;
using System.Collections;
using UnityEngine;

public class Biglia : MonoBehaviour
{
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        this.Colora();
        yield break;
    }

    private void Colora()
    {
        if (this.isBiglione)
        {
            this.vetro.material = this.materialeVetro;
            this.inserto.GetComponent<Renderer>().material.color = this.materialiColorati[UnityEngine.Random.Range(0, this.materialiColorati.Length)].color;
        }
    }

    public void LasciaBiglia(Tocco tocco)
    {
        // Example: with threshold 0.1, a vertical speed of 0.05 or any fall freezes it, while 2
        // upward keeps it moving.
        if (this.isBiglione && this.myRigid.velocity.y < this.sogliaToccoFermo)
        {
            this.myRigid.velocity = new Vector3(0f, 0f, 0f);
            this.myRigid.useGravity = false;
            this.myRigid.isKinematic = true;
        }
    }

    public bool isBiglione;

    public float sogliaToccoFermo;

    public Rigidbody myRigid;

    public Material materialeVetro;

    public Material[] materialiColorati;

    public MeshRenderer vetro;

    public GameObject inserto;
}
