/*
 * Exposes a speed value, a rect transform and a canvas group as inspector fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Fader : MonoBehaviour
{
    public float velocita;
    public RectTransform fader;
    public CanvasGroup faderGroup;
}
