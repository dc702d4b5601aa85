/*
 * Holds a flag, a frequency value, a private UI text and a private timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFps : MonoBehaviour
{
    public bool bloccaFps;
    public float frequenza;
    private Text testo;
    private float timer;

    private void Start() { }

    private void Update() { }
}
