using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;


public class IngredienteAlchemy : MonoBehaviour
{
    public enum TipoIngrediente
    {
        Rubino = 0,
        Fungo,
        Piuma
    }
    [Header("ID dell'ingrediente")]
    public TipoIngrediente tipo;
    [Header("Oggetto del gioco corrispondente, con suo collider")]
    public Transform myTransform;

    public Transizione transizione;
    public Transform scaler;
    [ReadOnly]
    public bool isOnCalderone = false;
    DG.Tweening.Tween tweenMovimento;

    /// <summary>
    /// Sends the object to its off position and then runs the transition from there.
    /// </summary>
    public void Lascia()
    {
        transizione.transform.position = transizione.posOff;
        transizione.FaiTransizione();
    }

    public void Resetta()
    {
        transizione.transform.position = transizione.posOn;
    }

    /// <summary>
    /// Shrinks the scaler to 0.2 when on the cauldron and brings it back to full size with an
    /// overshoot when taken off. Both take 0.2 seconds.
    /// </summary>
    public void SetIsOnCalderone(bool valore)
    {
        isOnCalderone = valore;
        if (valore)
            scaler.DOScale(0.2f, 0.2f);
        else
            scaler.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
    }
}
