/*
 * Spawns billiard balls at random spots on a board and moves them with device input. Each physics
 * step, a force from the gyroscope's attitude pulls every ball in the plane. Each frame, a sudden
 * jump in the accelerometer reading gives every ball a random impulse. The ball arrays are filled
 * once in Start, and every later method walks them.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class PalleBiliardo : MonoBehaviour
{
    public float potenzaShake;

   

    public int numPalle;
    public GameObject pallaPrefab;
    public float potenzaInclinazione;
    public Vector3 inclinazione;

    public Transform piano;

    public GameObject[] palle;
    Rigidbody2D[] palleRigid;
    Transform[] palleTrans;
    Vector3 oldAccelerazione;


    public float accelerometerUpdateInterval = 1.0f / 60.0f;
    public float lowPassKernelWidthInSeconds = 1.0f;
    public float shakeDetectionThreshold = 5;

    private float lowPassFilterFactor;
    private Vector3 deltaAcceleration;
    private Vector3 acceleration;
    private Vector3 lowPassValue;
    private void Start()
    {
        CreaPalle();
    }

    private void CreaPalle()
    {
        // numPalle is raised by one before the arrays are sized, so numPalle + 1 balls are created
        // and the field keeps the raised value: 5 becomes 6.
        numPalle++;
        palle = new GameObject[numPalle];
        palleRigid = new Rigidbody2D[numPalle];
        palleTrans = new Transform[numPalle];

        for (int i = 0; i < numPalle; i++)
        {
            GameObject palla = Instantiate(pallaPrefab, transform);
            float piccolo = 0.2f;
            // The spawn range is ±localScale of piano, inset by 0.2, as world coordinates: a scale
            // x of 3 gives x in [-2.8, 2.8].
            palla.transform.position = new Vector3(Random.Range(-piano.transform.localScale.x + piccolo, piano.transform.localScale.x - piccolo),
                Random.Range(-piano.transform.localScale.y + piccolo, piano.transform.localScale.y - piccolo), -0.25f);

            palle[i] = palla;
            palleRigid[i] = palla.GetComponent<Rigidbody2D>();
            palleTrans[i] = palla.transform;
        }
    }

    void FixedUpdate()
    {


        // The gyro attitude rotates (-50, -50, 0), and the result is scaled by potenzaInclinazione
        // and the step length; only its x and y reach the balls.
        Vector3 accelScaled = Input.gyro.attitude * new Vector3(-50, -50, 0) * potenzaInclinazione * Time.fixedDeltaTime;

        oldAccelerazione = accelScaled;

        for (int i = 0; i < palleRigid.Length; i++)
        {
            // Gravity is zeroed on every step, so the tilt force is the only steady pull.
            palleRigid[i].gravityScale = 0;
            palleRigid[i].AddForce(new Vector2(oldAccelerazione.x, oldAccelerazione.y));

            // z is pinned back to -0.25 each step, the same depth the balls spawn at.
            palleTrans[i].transform.position = new Vector3(palleTrans[i].transform.position.x, palleTrans[i].transform.position.y, -0.25f);
        }


    }


    /// <summary>
    /// A shake of the device is what the low-pass filtered acceleration misses by more than
    /// shakeDetectionThreshold: the balls are flung each in a random direction.
    /// </summary>
    void Update()
    {
        // With the defaults, the factor is (1/60) / 1 ≈ 0.0167, so lowPassValue moves about 1.7%
        // of the way toward each new reading.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        deltaAcceleration = acceleration - lowPassValue;

        // Squared lengths are compared so no square root is needed: a threshold of 5 means a
        // sqrMagnitude of 25.
        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold * shakeDetectionThreshold)
        {
            for (int i = 0; i < palleRigid.Length; i++)
                palleRigid[i].AddForce(Random.insideUnitCircle * potenzaShake, ForceMode2D.Impulse);
        }
    }



    /// <summary>
    /// Wakes every ball's Rigidbody2D.
    /// </summary>
    public void InputMio(Vector3 vettore)
    {
        SvegliaPalle();
    }

    void SvegliaPalle()
    {
        for (int i = 0; i < palleRigid.Length; i++)
            palleRigid[i].WakeUp();
    }
}
