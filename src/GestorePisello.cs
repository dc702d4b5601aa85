/*
 * Counts pea presses on a pod. Each call to PremiPisello raises premuti and shows it on contatore.
 * On the fifth press it adds one to baccelli, plays the attached AudioSource and starts the reset.
 * The reset moves the pod to (0, -1.5, 0), zeroes premuti and raises each Pisello.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GestorePisello : MonoBehaviour
{
    public Pisello[] piselli;

    public int premuti;

    public int baccelli;
    public TextMesh contatore;
    private Vector3 startPosition;

    void Start()
    {
        startPosition = transform.localPosition;
    }

    public void PremiPisello()
    {
        premuti++;
        contatore.text = premuti.ToString();
        
        if(premuti >= 5)
        {
            baccelli++;
            GetComponent<AudioSource>().Play();
            StartCoroutine(ResettaCoroutine());
        }
    }

    public void Resetta()
    {
        StartCoroutine(ResettaCoroutine());
    }

    public IEnumerator ResettaCoroutine()
    {
        transform.localPosition = new Vector3(0, -1.5f, 0);
        premuti = 0;
        foreach (Pisello pisello in piselli) pisello.Alza();
        yield return new WaitForSeconds(0.25f);
        // The counter keeps showing the last count, for example 5, for 0.25 seconds before it
        // shows 0.
        contatore.text = premuti.ToString();
    }
}
