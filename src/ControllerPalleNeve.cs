using UnityEngine;

public partial class ControllerPalleNeve : MonoBehaviour
{
	// Specifica le singole palline
	public Rigidbody2D[] palleRigid;
	// Indica la rotazione della testa del pupazzo  
	public Vector3 inclinazione;
	// Indica la quantita' di rotazione che subira' il pupazzo
	public float potenzaInclinazione;

	public Transform testaPupazzo;

	public float accelerometerUpdateInterval;

	// Indica il kernel width in secondi
	public float lowPassKernelWidthInSeconds;
	// Indica la forza minima che si dovra' esercitare per innaffiare le palline di neve 
	public float shakeDetectionThreshold;
	
	// Indica il filtro
	private float lowPassFilterFactor;

	private Vector3 deltaAcceleration;

	private Vector3 acceleration;

	private Vector3 lowPassValue;
	
	// Indica la potenza Iniziale della rotazione  del pupazzo
	private float potenzaInclinazioneIniziale;

	// Inizializza il lowPassFilterFactor e la potenza iniziale della rotazione del pupazzo
	private void Start()
	{
		this.lowPassValue = new Vector3(100f, 0f, 0f);

		this.lowPassFilterFactor = 1f;

		this.potenzaInclinazioneIniziale = this.potenzaInclinazione;
	}
	
	// Una scossa piu' forte della soglia sveglia le palline
	private void FixedUpdate()
	{
		if (this.deltaAcceleration.sqrMagnitude >= this.shakeDetectionThreshold * this.shakeDetectionThreshold)
		{
			this.SvegliaPalle();
		}
	}

	// Filtro passa basso: il valore filtrato si avvicina alla lettura di lowPassFilterFactor
	private Vector3 LowPassFilterAccelerometer(Vector3 vettore)
	{
		this.lowPassValue = Vector3.Lerp(this.lowPassValue, vettore, this.lowPassFilterFactor);

		return this.lowPassValue;
	}
	
	// Ricevo il vettore dell'accelerometer e effettuo la rotazione del pupazzo, l'innaffio, e l'utilizzo del filtro.
	public void InputMio(Vector3 vettore)
	{
		PlayerPrefs.SetFloat("xAccelerometer", vettore.x);

		PlayerPrefs.SetFloat("yAccelerometer", vettore.y);

		PlayerPrefs.SetFloat("zAccelerometer", vettore.z);

		this.acceleration = this.LowPassFilterAccelerometer(vettore);

		this.deltaAcceleration = vettore - this.acceleration;

		Vector3 rotazioneTesta = default(Vector3);

		// Only the change from the filtered value is kept, so slow tilts are dropped and quick
		// motion turns the head.
		rotazioneTesta.x = this.deltaAcceleration.x * 120f;

		rotazioneTesta.y = this.deltaAcceleration.y * -120f;

		// localRotation.y is a quaternion part, not an angle; 0.5 matches about 60 degrees. Inside
		// that band the input is replaced by 2% of potenzaInclinazioneIniziale.
		if (this.testaPupazzo.localRotation.y <= 0.5f && this.testaPupazzo.localRotation.y >= -0.5f)
		{
			rotazioneTesta.x = Mathf.Lerp(0f, this.potenzaInclinazioneIniziale, 0.02f);

			rotazioneTesta.y = Mathf.Lerp(0f, this.potenzaInclinazioneIniziale, 0.02f);
		}

		this.testaPupazzo.transform.Rotate(rotazioneTesta * -1f * Time.fixedDeltaTime * this.potenzaInclinazione);

		// Balls get forces only when z is at or below -0.01. Their spin is eased 10% toward zero
		// each frame, and they are pushed along the raw acceleration.
		if (!(vettore.z > -0.01f))
		{
			for (int i = 0; i < this.palleRigid.Length; i++)
			{
				if (!(this.palleRigid[i] == null))
				{
					this.palleRigid[i].angularVelocity = Mathf.Lerp(this.palleRigid[i].angularVelocity, 0f, 0.1f);

					this.palleRigid[i].AddForce(vettore * 80f);
				}
			}
		}
	}
	
	// Ricevuto il segnale premi il pupazzo
	public void PupazzoPremuto()
	{
		this.SvegliaPalle();
	}
	
	// Ricevuto il segnale lascia il pupazzo
	public void PupazzoLasciato()
	{
	}

    private void Update()
    {
		// Runs every frame but rotates by fixedDeltaTime, so the turn speed depends on frame rate.
		this.InputMio(Input.acceleration);
	}

    // Sveglia le palline ferme
    private void SvegliaPalle()
	{
		foreach (Rigidbody2D rigidbody2D in this.palleRigid)
		{
			if (rigidbody2D != null)
			{
				rigidbody2D.WakeUp();
			}
		}
	}
}
