/*
 * Moves an array of rigidbodies by device tilt, with world gravity switched off. Each physics step
 * adds the raw accelerometer reading plus a low-pass-smoothed copy scaled by potenzaInclinazione.
 * Each frame, a raised potenzaInclinazione decays back toward its starting value. A sudden gap
 * between raw and smoothed readings, with the gyro enabled, kicks every ball randomly.
 */
using UnityEngine;
public class ControllerStickyBall : MonoBehaviour
{
  public float modificatoreGravita;
  public float potenzaShake;
  public Rigidbody[] palleRigid;
  public Vector3 inclinazione;
  public float potenzaInclinazione;
  private float potenzaInclinazioneIniziale;
  public float accelerometerUpdateInterval;
  public float lowPassKernelWidthInSeconds;
  public float shakeDetectionThreshold;
  private float lowPassFilterFactor;  
  private Vector3 deltaAcceleration = new Vector3(0.0f, 0.0f, 0.0f);
  private Vector3 acceleration = new Vector3(0.0f, 0.0f, 0.0f);
  private Vector3 lowPassValue = new Vector3(0.0f, 0.0f, 0.0f);
  // Start is called before the first frame update
  void Start()
  {
    potenzaInclinazioneIniziale = potenzaInclinazione;
    // Example: 1/60 over 1 s gives about 0.0167, so each step moves lowPassValue roughly 1.7%
    // toward the new reading.
    lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
  }
  void FixedUpdate()
  {
    // Physics.gravity is global, so this zeroes gravity for every rigidbody in the scene, every
    // step.
    Physics.gravity = Vector3.zero;
    Vector3 input = Input.acceleration;
    lowPassValue = Vector3.Lerp(lowPassValue,input, lowPassFilterFactor);
    acceleration = lowPassValue * potenzaInclinazione;
    for (int i = 0; i < palleRigid.Length; i++)
    {
      palleRigid[i].AddForce(new Vector3(input.x, input.y, input.z), ForceMode.Acceleration);
      palleRigid[i].AddForce((acceleration.x * Vector3.right), ForceMode.Acceleration);
      // Vector3.down inverts the smoothed y relative to the raw y force added above.
      palleRigid[i].AddForce((acceleration.y * Vector3.down), ForceMode.Acceleration);
      palleRigid[i].AddForce((acceleration.z * Vector3.forward), ForceMode.Acceleration);         
    }
  }
  public void InputMio(Vector3 vettore)
  {
    for (int i = 0; i < palleRigid.Length; i++)
    {
      palleRigid[i].AddForce(vettore, ForceMode.VelocityChange);
    }
  }
  void Update()
  {
    float valore = potenzaInclinazione - potenzaInclinazioneIniziale;
    // The check runs before subtracting, so the value can end slightly below its initial value.
    if (valore > 0)
      potenzaInclinazione -= (2*Time.deltaTime);
    //scossa scatolone di colori
    deltaAcceleration = Input.acceleration - lowPassValue;
    if (deltaAcceleration.magnitude >= shakeDetectionThreshold && Input.gyro.enabled)
    {
      Debug.Log("shookkkk");
      SvegliaPalle();
    }
  }
  void SvegliaPalle()
  {
    for (int i = 0; i < palleRigid.Length; i++)
    { 
      // Each axis multiplies two random values, so it stays within ±potenzaShake; VelocityChange
      // ignores mass.
      palleRigid[i].AddForce(Random.Range(-1f,1f) * Random.Range(-potenzaShake, potenzaShake),
      Random.Range(-1f,1f) * Random.Range(-potenzaShake, potenzaShake),
      Random.Range(-1f,1f) * Random.Range(-potenzaShake, potenzaShake), ForceMode.VelocityChange);   
    }
  }
}
