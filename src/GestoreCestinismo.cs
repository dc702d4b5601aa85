/*
 * Counts holes scored by the object this script is on. Each trigger entry into a layer-6 collider
 * raises buche and rewrites the label as "n / 6". At six holes it plays the victory clip and
 * starts Vittoria, which waits and then calls VittoriaGioco on the scene object named "VC". Update
 * offers a second route to the same victory: when canScore is true, it wins if the ball lies near
 * one randomly chosen entry of posizioni.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GestoreCestinismo : MonoBehaviour
{
    public Text scritta;
    public int buche;
    public AudioClip suonoVittoria;
    public int posCasuale;
    public Transform[] posizioni;

    public Transform bicchiere;
    public Transform pallina;
    public Transform posPallinaIniziale;

    public float potenzaShake;
    public bool canScore;

    public float accelerometerUpdateInterval = 1f / 60f;
    public float lowPassKernelWidthInSeconds = 1f;
    public float shakeDetectionThreshold = 2f;
    private float lowPassFilterFactor;
    private Vector3 deltaAcceleration;
    private Vector3 acceleration;
    private Vector3 lowPassValue;

    // Start is called before the first frame update
    void Start()
    {
        // Clears the label, so no count shows until the first hole is scored.
        scritta.text = "";
        buche = 0;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only layer 6 counts as a hole; every other trigger is ignored.
        if(other.gameObject.layer == 6) //BUCA
        {
            Buca();
        }
    }

    private void Buca()
    {
        buche++;
        scritta.text = "Centra le buche!\n" + buche + " / 6";
        // The test is >=, so a seventh or later hole also plays the clip and starts another
        // Vittoria.
        if(buche >= 6)
        {
            GetComponent<AudioSource>().PlayOneShot(suonoVittoria);
            StartCoroutine(Vittoria());
        }
    }

    IEnumerator Vittoria()
    {
        // Waits three seconds so the clip can play before "VC" is told the game is won.
        yield return new WaitForSeconds(3f);
        GameObject.Find("VC").GetComponent<VittoriaGiochi>().VittoriaGioco();
    }

    void Update()
    {
        // Runs once each time canScore is set; nothing in this class sets it.
        if (canScore)
        {
            canScore = false;
            Debug.Log("FINE");
            // A new target hole is drawn, and its trigger collider is switched off before the
            // distance check.
            posCasuale = UnityEngine.Random.Range(0, 6);

            // Random.Range with ints leaves out the upper bound, so posCasuale is 0 to 5 and
            // posizioni needs at least six entries.
            posizioni[posCasuale].GetComponent<BoxCollider>().enabled = false;
            Transform transf = posizioni[posCasuale];
            // Compares world positions. For example, a ball 2 units from the chosen hole is a hit,
            // and one 3 units away is not.
            if (Vector3.Distance(pallina.transform.position, transf.transform.position) < 2.5f)
            {
                //Forza
                Debug.Log("HIT!");
                GetComponent<AudioSource>().PlayOneShot(suonoVittoria);
                StartCoroutine(Vittoria());
            }
        }
    }
}
