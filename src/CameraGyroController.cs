/*
 * Turns the device gyroscope's rotation rate into rotation of a camera pivot on every frame. Start
 * sets the compass from useCompass and turns the gyro on only where the platform has one, then
 * waits one frame before sampling the accelerometer and the camera's starting pitch. Update scales
 * the unbiased rotation rate by frame time and a touch factor, smooths it with SmoothDamp, swaps y
 * and z when the camera started looking at 90 degrees pitch, and rotates the pivot. Without a
 * gyro, Update only looks up the pivot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class CameraGyroController : MonoBehaviour
{
    public float sensibilita = 1.83f;
    public Transform pernoCamera;
    public Transform telecameraTrans;
    [Header("Accelerazione")]
    public bool useOnlyAccelerometer = false;
    [Header("Footstep sound variabili")]
    public Vector3 accelerazione;
    public float smoothnessAccelerazione = 4f;
    public float sensibilitaToccoRuotaVisuale = 0.75f;
    public float rotazioneYaw = 0f;
    private Vector3 accelerazioneSmooth;
    private Vector3 accelerazioneVelocita;
    private Vector3 deltaAccelerazione;
    private Vector3 deltaAccelerazioneSmooth;
    [Header("Bussola")]
    public bool useCompass = false;
    bool hasBussola;
    float bussola;
    bool bussolaOttenuta;
    float timerStabilizzazioneBussola;
    float secondiStabilizzazioneBussola = 3.0f;
    float erroreGradiAllowed = 5f;
    bool hasGyro;
    bool pitchIniziale;
    float deltaTime;
    int initialOrientationX;
    int initialOrientationY;
    int initialOrientationZ;
    IEnumerator Start()
    {
        hasBussola = Input.compass.enabled = useCompass;
        hasGyro = enabled && SystemInfo.supportsGyroscope;
        Input.gyro.enabled = hasGyro;
        // Waits one frame, so the readings below come on the frame after the sensors were switched
        // on.
        yield return null;
        // Each axis rounds to the nearest whole number: 0.7 gives 1 and 0.4 gives 0.
        initialOrientationX = Mathf.RoundToInt(Input.acceleration.x);
        initialOrientationY = Mathf.RoundToInt(Input.acceleration.y);
        initialOrientationZ = Mathf.RoundToInt(Input.acceleration.z);
        // Euler x lies in 0 to 360, so only a pitch that rounds to 90 (for example 89.6) sets the
        // flag.
        pitchIniziale = Mathf.RoundToInt(telecameraTrans.rotation.eulerAngles.x) == 90;
    }
    void Update()
    {
        if (pernoCamera == null)
        {
            // Looks the pivot up by name when none is assigned; if no object has that name,
            // reading transform on the null result throws.
            pernoCamera = GameObject.Find("Perno visuale").transform;
        }
        deltaTime = Time.deltaTime;
        if (hasGyro)
        {
            if (!useOnlyAccelerometer)
            {
                // Radians per second times seconds gives this frame's turn: 1 rad/s at 0.02 s and
                // 0.75 gives 0.015, which Rotate below reads as degrees.
                accelerazione = Input.gyro.rotationRateUnbiased * deltaTime * sensibilitaToccoRuotaVisuale;
            }
            // Smooth time scales with frame length (4 × 0.02 = 0.08 s), and the velocity ref
            // carries over between frames.
            Vector3 smoothed = Vector3.SmoothDamp(accelerazioneSmooth, accelerazione, ref accelerazioneVelocita, smoothnessAccelerazione * deltaTime);
            accelerazioneSmooth = smoothed;
            deltaAccelerazione = accelerazione - accelerazioneSmooth;
            Vector3 smoothedDelta = Vector3.SmoothDamp(deltaAccelerazioneSmooth, deltaAccelerazione, ref deltaAccelerazioneSmooth, smoothnessAccelerazione * deltaTime);
            Vector3 v = smoothed;
            if (pitchIniziale)
            {
                v = new Vector3(v.x, v.z, v.y);
            }
            // Rotate takes Euler degrees in local space: 0.015 × 1.83 is about 0.027 degrees.
            pernoCamera.Rotate(v * sensibilita);
        }
    }
}
