/*
 * Declares a camera component's inspector settings and its private state: a choice between two
 * modes, angle offsets, a lerp factor, a touch sensitivity, an axis-inversion flag and a pair of
 * clamp angles, plus quaternions, angles and flags kept between frames.
 */
using UnityEngine;

public class GyroscopeCamera : MonoBehaviour
{
	private bool IsGiroscopio()
	{
		return default(bool);
	}

	private bool IsToccaPerRuotare()
	{
		return default(bool);
	}

	private void Start()
	{
	}

	private void GuardaDirezione()
	{
	}

	private void Update()
	{
	}

	private void CambiaStatoAttivo()
	{
	}

	public void RuotaVisuale(Tocco tocco)
	{
	}

	public bool attivo;

	public GyroscopeCamera.ModalitaTelecamera modalitaTelecamera;

	public float lerpRotazioneGyro;

	public float rollOffset;

	public float yawOffset;

	public bool orientamentoGeograficoFisso;

	public float sensibilitaToccoRuotaVisuale;

	public bool invertiAssi;

	public float angoloClampBasso;

	public float angoloClampAlto;

	private Quaternion orientamentoDevice;

	private Quaternion orientamentoDeviceCorretto;

	private Quaternion correzioneOrizzontale;

	private Quaternion correzioneVerticale;

	private Quaternion orientamentoInGame;

	private Quaternion rotazioneIniziale;

	private Quaternion wantedRotationTocco;

	private float angoloIniziale;

	private bool inizializzato;

	private bool oldAttivo;

	private float deltaTime;

	private float pitch;

	private float yaw;

	/// <summary>
	/// The two modes that modalitaTelecamera selects between.
	/// </summary>
	public enum ModalitaTelecamera
	{
		Giroscopio,
		ToccaPerRuotare
	}
}
