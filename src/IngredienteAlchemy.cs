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
    /// Sends the object to its off position (the transition's exit) and then runs the transition's
    /// entry from there.
    /// </summary>
    public void Lascia()
    {
        transizione.Scompari(false, () => transizione.Appari());
    }

    public void Resetta()
    {
        transizione.Appari();
    }

    bool inMano;
    Transform telecameraMano;
    Vector3 offsetMano, rotazioneMano;

    /// <summary>
    /// Stops the tween moving the ingredient, if one is running.
    /// </summary>
    public void StopMovimento()
    {
        tweenMovimento?.Kill();
    }

    /// <summary>
    /// Holds the ingredient in front of the camera: offset in camera axes (x right, y up, z
    /// forward), turned to the euler angles given, until SmettiPosizioneInMano.
    /// </summary>
    public void PosizionaIngredienteInMano(Transform telecamera, Vector3 offset, Vector3 rotazione)
    {
        telecameraMano = telecamera;
        offsetMano = offset;
        rotazioneMano = rotazione;
        inMano = true;
        LateUpdate();
    }

    public void SmettiPosizioneInMano()
    {
        inMano = false;
    }

    public void DisabilitaRigidbody()
    {
        myTransform.GetComponent<Rigidbody>().isKinematic = true;
    }

    public void RiabilitaRigidbody()
    {
        myTransform.GetComponent<Rigidbody>().isKinematic = false;
    }

    /// <summary>
    /// Shakes the ingredient's scaler with a punch as strong as forza (clamped to 1).
    /// </summary>
    public void EssereShakerato(float forza)
    {
        LorrariaTween.Punch(scaler.gameObject, 1f + Mathf.Clamp01(forza) * 0.3f);
    }

    void LateUpdate()
    {
        if (!inMano)
            return;
        myTransform.position = telecameraMano.position + offsetMano.z * telecameraMano.forward + offsetMano.x * telecameraMano.right + offsetMano.y * telecameraMano.up;
        myTransform.eulerAngles = rotazioneMano;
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
