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
        // Replaces any inspector value; an object named "Trigger" must exist.
        trigger = GameObject.Find("Trigger").transform;
    }
    private void LateUpdate()
    {
        // Camera at (0, 10, 0) with trigger scale z of 2 puts the trigger at (0, 3.5, -40.5).
        Transform transform = trigger;
        Vector3 position = cam.position;
        float x = position.x;
        float x2 = cam.position.x;
        Vector3 position2 = cam.position;
        float z2 = position2.z - 7.75f;
        Vector3 position3 = cam.position;
        float y = position3.y - 4f;
        Vector3 position4 = cam.position;
        float z3 = position4.z - 13.5f;
        Vector3 localScale2 = trigger.localScale;
        float y2 = localScale2.z;
        Vector3 localScale3 = trigger.localScale;
        transform.position = new Vector3(x, y - 1.25f * localScale3.z, z3 - 13.5f * y2);
        trigger.rotation = cam.rotation;
        baricentro = new Vector3(x2, y, z2);
        // Normalising and then scaling by twice the length gives twice baricentro; a zero vector
        // stays zero.
        distanza = baricentro.magnitude * 2f;
        baricentro.Normalize();
        linea.transform.localPosition = baricentro * distanza;
        // Set every frame, so any other field-of-view change lasts at most one frame.
        myCam.fieldOfView = 30f;
    }
    private Vector3 FindCentroid()
    {
        Vector3 vector = default(Vector3);
        for (int i = 0; i < monete.Length; i++)
        {
            Vector3 position = monete[i].transform.position;
            vector += position;
        }
        // An empty array gives NaN components.
        return vector / monete.Length;
    }
    /// <summary>
    /// Once a coin has gone through every trigger, the finish line is crossed and the flags start
    /// again.
    /// </summary>
    public void Aggiorna()
    {
        foreach (bool arrivato in merdeArrivati)
            if (!arrivato) return;
        TagliaTraguardo(merdeArrivati.Length - 1);
        merdeArrivati = new bool[merdeArrivati.Length];
    }
    public void TagliaTraguardo(int index)
    {
        var intero = monete;
        foreach(Transform transform in intero)
        {
            // Every coin must carry a Moneta component.
            transform.tag = "Moneta";
            transform.GetComponent<Moneta>().Collect();
        }
        AudioSource.PlayClipAtPoint(suonoVittoria, new Vector3(0f, 0f, 0f), 1f);
    }
}
