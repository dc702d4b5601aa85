/*
 * Unity component configuring how its own Transform follows a target: toggles choose whether
 * position, scale and rotation are copied and whether each is lerped. A position offset,
 * per-attribute lerp speeds and a time-scale option go with them. Private fields cache its
 * Transform and a delta time.
 */
using UnityEngine;

public class CopiaAttributi : MonoBehaviour
{
	// Fields
	[SerializeField]
	[HeaderStackable]
	private bool inspector_header_12;

	public Transform target;

	public Vector3 offsetPosizione;

	[HeaderStackable]
	[Space]
	[SerializeField]
	private bool inspector_header_121;

	public bool posizione;

	public bool scala;

	public bool rotazione;

	[SerializeField]
	[HeaderStackable]
	private bool inspector_header_21;

	public bool lerpaPosizione;

	public bool lerpaScala;

	public bool lerpaRotazione;

	[SerializeField]
	[EnableIf]
	[HeaderStackable]
	private bool inspector_header_26;

	[EnableIf]
	[Tooltip("Ignora la time scale di Unity")]
	public bool timeIndipendent;

	[EnableIf]
	public float velocitaLerpPosizione;

	[EnableIf]
	public float velocitaLerpScala;

	[EnableIf]
	public float velocitaLerpRotazione;

	private Transform myTransform;

	private float deltaTime;

	// Methods
	private void Start()
	{
	}

	private void LateUpdate()
	{
	}
}
