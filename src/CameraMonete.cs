/*
 * Keeps a trigger and a line renderer placed at fixed offsets from the camera, and ends a round
 * once every flag is set. Start replaces the inspector's trigger with the scene object named
 * "Trigger". LateUpdate runs after the frame's movement, so the offsets follow the camera's final
 * position. Aggiorna is the check to call after setting a flag; when it passes, TagliaTraguardo
 * collects every coin and plays the victory sound.
 */
using System;
using UnityEngine;
public class CameraMonete : MonoBehaviour
{
    public Transform[] monete;
    public Transform cam;
    public Camera myCam;
    public LineRenderer linea;
    public Transform trigger;
    public BoxCollider2D triggerCollider;
    public Transform[] moneteGoal;
    public AudioClip suonoVittoria;
    private Vector3 baricentro;
    public float distanza;
    /// <summary>
    /// One flag a TriggerMonete, set when a coin goes through it.
    /// </summary>
    public bool[] merdeArrivati;
    private void Start()
    {
        trigger = GameObject.Find("Trigger").transform;
    }
    private void LateUpdate()
    {
        float xBaricentro = cam.position.x;
        float zBaricentro = cam.position.z - 7.75f;
        float yBaricentro = cam.position.y - 4f;
        float zTrigger = cam.position.z - 13.5f;
        // With the camera at (0, 10, 20) and trigger scale z of 1, the trigger goes to (0, 4.75,
        // -7).
        trigger.position = new Vector3(xBaricentro, yBaricentro - 1.25f * trigger.localScale.z, zTrigger - 13.5f * trigger.localScale.z);
        trigger.rotation = cam.rotation;
        baricentro = new Vector3(xBaricentro, yBaricentro, zBaricentro);
        // Normalizing and then scaling by twice the length puts the line at twice baricentro: (0,
        // 6, 12.25) gives (0, 12, 24.5).
        distanza = baricentro.magnitude * 2f;
        baricentro.Normalize();
        linea.transform.localPosition = baricentro * distanza;
        myCam.fieldOfView = 30f;
    }
    private Vector3 FindCentroid()
    {
        Vector3 somma = default(Vector3);
        for (int i = 0; i < monete.Length; i++)
        {
            somma += monete[i].transform.position;
        }
        // An empty array divides zero by zero and gives NaN components.
        return somma / monete.Length;
    }
    /// <summary>
    /// Once a coin has gone through every trigger, the finish line is crossed and the flags start
    /// again.
    /// </summary>
    public void Aggiorna()
    {
        // Returns at the first unset flag; an empty array goes straight through and fires.
        foreach (bool arrivato in merdeArrivati)
            if (!arrivato) return;
        TagliaTraguardo(merdeArrivati.Length - 1);
        // A fresh array of the same length, all false, starts the next lap.
        merdeArrivati = new bool[merdeArrivati.Length];
    }
    public void TagliaTraguardo(int index)
    {
        foreach(Transform moneta in monete)
        {
            moneta.tag = "Moneta";
            moneta.GetComponent<Moneta>().Collect();
        }
        // The clip plays at the world origin, not at the coins.
        AudioSource.PlayClipAtPoint(suonoVittoria, new Vector3(0f, 0f, 0f), 1f);
    }
}
