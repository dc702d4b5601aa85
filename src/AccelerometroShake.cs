using UnityEngine;
using System.Collections;

public class AccelerometroShake : MonoBehaviour
{
    public float potenzaGravitaShake = 2;

    [Space(10)]
    public float accelerometerUpdateInterval = 1.0f / 60.0f;
    public float lowPassKernelWidthInSeconds = 1.0f;
    public float shakeDetectionThreshold = 2.0f;    //meno threshold piu' facile scatenare
    [ButtonInspector("Scuoti")] [SerializeField]
    private bool inspector_bottone_13;
    private float lowPassFilterFactor;
    private Vector3 deltaAcceleration = Vector3.zero, acceleration;
    private Vector3 lowPassValue = Vector3.zero;
    private bool isShaking = false;

    void Start()
    {
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
    }

    void Update()
    {
    #if !UNITY_EDITOR
        acceleration = Input.acceleration;
        Debug.Log("accelerazione --> " + acceleration);
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        Debug.Log("Lowpass --> " + lowPassValue);
        deltaAcceleration = acceleration - lowPassValue;
        Debug.Log("Delta Acceleration --> " + deltaAcceleration);
        Debug.Log("Delta Acceleration --> " + deltaAcceleration.sqrMagnitude + " > " + shakeDetectionThreshold);

        //messaggi
        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold)
        {
                Physics2D.gravity = new Vector3(lowPassValue.x, lowPassValue.y, 0) * potenzaGravitaShake;
                if (lowPassValue.y < lowPassValue.x) { Physics2D.gravity = new Vector3(lowPassValue.x, lowPassValue.y, 0) * 0; }
        }
    #endif
    }

    public void Scuoti()
    {
        StartCoroutine(ScuotiCoroutine());
    }

    IEnumerator ScuotiCoroutine()
    {
        isShaking = true;
        yield return ShakeUtility.StartCoroutine(ShakeUtility.Shake(this.gameObject.transform, 0.25f, 5f));
        isShaking = false;
    }
}
