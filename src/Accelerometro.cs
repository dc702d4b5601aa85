using System.Collections;
using UnityEngine;

public partial class Accelerometro : MonoBehaviour
{
    /// <summary>
    /// True once an Accelerometro has set up its balls in Start; toys wait for it before starting.
    /// </summary>
    public static bool accelerometroAbilitato;

    /// <summary>
    /// Force scale applied on a shake.
    /// </summary>
    public float potenzaShake = 2.0f;
    public bool xAxisOnly = false;

    public float potenzaInclinazione = 1f;
    public Vector3 inclinazione = new Vector3(2, -4, 0);

    //bodies alla quale applicare forza
    public GameObject[] palle;
    /// <summary>
    /// Filled in Start, parallel to palle by index; an empty or missing element in palle throws
    /// there.
    /// </summary>
    private Rigidbody2D[] palleRigid;
    private Transform[] palleTrans;

    //forza accelerometro
    public float accelerometerUpdateInterval = 1.0f / 60.0f;
    /// <summary>
    /// Filter factor is accelerometerUpdateInterval divided by this width, e.g. (1/60) / 1 ≈ 0.0167
    /// per sample; zero here divides by zero.
    /// </summary>
    public float lowPassKernelWidthInSeconds = 1.0f;
    public float shakeDetectionThreshold = 2.0f; //meno threshold piu' facile scatenare
    private float lowPassFilterFactor;
    private Vector3 oldAccelerazione;
    private Vector3 deltaAcceleration = Vector3.zero, acceleration;
    private Vector3 lowPassValue = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        //accelerometro
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        //bodies
        palleRigid = new Rigidbody2D[palle.Length];
        palleTrans = new Transform[palle.Length];
        for (int i = 0; i < palle.Length; i++)
        {
            palleRigid[i] = palle[i].GetComponent<Rigidbody2D>();
            palleTrans[i] = palle[i].transform;
        }
        accelerometroAbilitato = true;
    }

    void OnDestroy()
    {
        accelerometroAbilitato = false;
    }

    /// <summary>
    /// Reads the sensor: a jolt from the low-passed reading beyond shakeDetectionThreshold shakes the
    /// balls, and the tilt, remapped for the landscape screen as in Update, pushes them.
    /// </summary>
    void FixedUpdate()
    {
        acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        deltaAcceleration = acceleration - lowPassValue;
        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold)
        {
            Scuoti();
        }
        oldAccelerazione = acceleration;

        Vector3 v = new Vector3(-acceleration.y, xAxisOnly ? 0 : acceleration.x, -acceleration.z);
        InputMio(v);
    }

    void Update()
    {
        // Balls are woken every frame so resting bodies still react to tilt and gravity changes.
        SvegliaPalle();

        if (Input.GetKey(KeyCode.H))
        {
            // Device axes are remapped for the landscape screen: screen x takes -y, screen y takes
            // x, and z is negated.
            Vector3 v = new Vector3(-Input.acceleration.y, Input.acceleration.x, -Input.acceleration.z);
            InputMio(v);
        }
    }

    public void Scuoti()
    {
        StartCoroutine(ScuotiCoroutine());
    }

    public void InputMio(Vector3 vettore)
    {
        int lp = 0;
        Vector3 origine = Vector3.zero;
        foreach (GameObject pallaCorrente in palle)
        {
            // Each input axis is scaled by inclinazione; with the default (2, -4, 0) an input of
            // (1, 1, 1) pushes (2, -4, 0), so z never contributes.
            Vector3 spinta = new Vector3(vettore.x * inclinazione.x, vettore.y * inclinazione.y, vettore.z * inclinazione.z);
            palleRigid[lp].AddForce(spinta * potenzaInclinazione);
            // Spin is reset every push so balls slide along the tilt instead of rolling.
            palleRigid[lp].angularVelocity = 0;
            lp++;
        }
    }

    /// <summary>
    /// Throws every ball once in a random direction (along x only with xAxisOnly), with force
    /// potenzaShake.
    /// </summary>
    IEnumerator ScuotiCoroutine()
    {
        for (int i = 0; i < palleRigid.Length; i++)
        {
            Vector2 direzione = Random.insideUnitCircle.normalized;
            if (xAxisOnly) direzione = new Vector2(Mathf.Sign(direzione.x), 0);
            palleRigid[i].AddForce(direzione * potenzaShake, ForceMode2D.Impulse);
        }
        yield break;
    }

    private void SvegliaPalle()
    {
        for (int i = 0; i < palleRigid.Length; i++) { palleRigid[i].WakeUp(); }
    }

}
