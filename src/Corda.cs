/*
 * Unity component with settings for a LineRenderer line between a start and an end Transform:
 * resolution, crest frequency, maximum amplitude shaped by an AnimationCurve, and extension
 * limits. A toggle pairs with a camera Transform and an angle; private fields track length,
 * normalised length, amplitude and offset direction.
 */
using UnityEngine;

public class Corda : MonoBehaviour
{
	// Fields
	[Header("Variabili generali")]
	public int risoluzione;

	public int frequenzaCreste;

	public float ampiezzaMassima;

	public AnimationCurve curvaAmpiezza;

	public float estensioneMassima;

	public float estensioneMinima;

	public bool offsetGuardaTelecamera;

	[EnableIf]
	public Transform telecamera;

	[EnableIf]
	public float angoloRotazione;

	[Header("Riferimenti")]
	public LineRenderer lineRenderer;

	public Transform direzioneCordaTransform;

	public Transform puntoIniziale;

	public Transform puntoFinale;

	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_15;

	private float lunghezzaCorda;

	private float lunghezzaCordaNormalizzata;

	private float ampiezza;

	private Vector3 direzioneOffset;

	// Methods
	private void Start()
	{
	}

	private void InizializzaCorda()
	{
	}

	private void Update()
	{
	}
}
