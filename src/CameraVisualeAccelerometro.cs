/*
 * Unity component that holds inspector settings for camera motion driven by acceleration: timing
 * and lerp values, a pivot Transform reference, and a manipulator section. In that section, a
 * toggle sits above three injected acceleration components. Private fields hold raw and smoothed
 * vectors, four limit rotations and an active flag.
 */
using UnityEngine;

public class CameraVisualeAccelerometro : MonoBehaviour
{
	// Fields
	[Header("Variabili di controllo")]
	public float delay;

	public float raggioOrizzontale;

	public float raggioVerticale;

	public bool timeIndipendent;

	public float velocitaLerpAccelerazione;

	[Header("Reference")]
	public Transform pernoCamera;

	[Header("Manipolatore")]
	public bool iniettaAccelerazione;

	/// <summary>
	/// The inspector bounds X and Z to -1..1, while Y allows -10..10, ten times wider.
	/// </summary>
	[RangeStackable(-1f, 1f)]
	[EnableIf]
	public float accelerazioneIniettataX;

	[RangeStackable(-10f, 10f)]
	[EnableIf]
	public float accelerazioneIniettataY;

	[RangeStackable(-1f, 1f)]
	[EnableIf]
	public float accelerazioneIniettataZ;

	/// <summary>
	/// Serialized so that the private smoothed vector appears in the inspector, which other private
	/// state does not.
	/// </summary>
	[SerializeField]
	[ReadOnly]
	private Vector3 accelerazioneSmooth;

	private Vector3 accelerazioneRaw;

	private Quaternion rotazioneMassimaDestra;

	private Quaternion rotazioneMassimaSinistra;

	private Quaternion rotazioneMassimaSu;

	private Quaternion rotazioneMassimaGiu;

	private bool attivo;

	// Methods
	private void LateUpdate()
	{
	}
}
