using UnityEngine;

/// <summary>
/// The typewriter: a key pressed types its letter on the sheet and moves the carriage one step;
/// Shift makes the next letter a capital.
/// </summary>
public class ControllerTypewriter : MonoBehaviour
{
    public TextMesh foglio;
    public Transform carrello;
    /// <summary>
    /// The carriage's move for each letter typed.
    /// </summary>
    public Vector3 passoCarrello;
    public AudioClip[] suoniTasti;
    /// <summary>
    /// Set while the typewriter takes no keys.
    /// </summary>
    public bool bloccato;

    private bool maiuscola;

    public bool CantPress()
    {
        return bloccato;
    }

    public void PremutoTasto(TypewriterTasto tasto)
    {
        AudioManager.Instance.Play(suoniTasti, 1f, 0.1f, 1f, -1);
        if (tasto.isShift)
        {
            maiuscola = true;
            return;
        }
        foglio.text += maiuscola ? tasto.lettera.ToUpper() : tasto.lettera;
        maiuscola = false;
        carrello.localPosition += passoCarrello;
    }
}
