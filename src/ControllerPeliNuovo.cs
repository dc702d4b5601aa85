using System.Collections.Generic;
using UnityEngine;

public class ControllerPeliNuovo : MonoBehaviour
{
	public void Start() { }

	/// <summary>
	/// The ContextMenu attribute lets this method be run from the component's context menu in the
	/// Unity editor, so renaming it only changes the menu label.
	/// </summary>
	[ContextMenu("Rigenera")]
	public void Rigenera() { }

	public void Genera() { }

	private void Update() { }

	public void Suono() { }

	private void MuoviTrigger() { }

	/// <summary>
	/// Unity calls FixedUpdate on the physics timestep, not once per frame like Update.
	/// </summary>
	private void FixedUpdate() { }

	private float CoordinataZ(Transform trans, bool invertita = false) { return 0; }

	public void Cancella() { }

	public void OnPress(Tocco tocco) { }

	public void Tocca(Tocco tocco) { }

	public void FinisciTratto(Tocco tocco) { }

	/// <summary>
	/// Unity calls these only when a collider on this object or on the other is marked as a trigger
	/// and at least one of the two has a Rigidbody.
	/// </summary>
	private void OnTriggerEnter(Collider other) { }

	private void OnTriggerExit(Collider other) { }

	public void OrientaSequin(Transform sequin, Vector3 direzione) { }

	public GameObject prefabSequin;

	public List<Transform> listaSequinToccati;

	public Transform direzioneIniziale;

	public Transform myTrans;

	public Transform angoloAltoSx;

	public Transform angoloBassoDx;

	private int numeroSequin;

	private GameObject[] listaSequin;

	public float gapTraRighe;

	public float distanzaTraFili;

	public Transform containerSequin;

	public Color colore;

	public Color[] coloriCausali;

	public float sogliaY;

	public float dampingRotazione;

	public float velocitaFinisciTratto;

	public float velocitaLerp;

	public float raggioSequin;

	public Material materialeSequin;

	private Vector3 oldPosizioneTocco;

	public AudioClip[] suonoSequin;

	public Material materialeSfondo;

	private Vector3 accelerazione;

	private Vector3 wantedPos;

	private Vector3 oldTransPosition;

	private bool isTouching;

	public float diametroTrigger;

	private bool vibra;

	private float timerVibra;

	public float sogliaVibra;
}
