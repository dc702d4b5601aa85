using System.Collections.Generic;
using UnityEngine;

public class ControllerPeliNuovo : MonoBehaviour
{
	public void Start() { Genera(); }

	/// <summary>
	/// The ContextMenu attribute lets this method be run from the component's context menu in the
	/// Unity editor, so renaming it only changes the menu label.
	/// </summary>
	[ContextMenu("Rigenera")]
	public void Rigenera() { Cancella(); Genera(); }

	/// <summary>
	/// Fills the rectangle between angoloAltoSx and angoloBassoDx with hairs facing as
	/// direzioneIniziale, rows gapTraRighe apart and distanzaTraFili between hairs, each in colore
	/// or one of coloriCausali at random.
	/// </summary>
	public void Genera()
	{
		int righe = Mathf.FloorToInt((angoloAltoSx.position.y - angoloBassoDx.position.y) / gapTraRighe) + 1;
		int colonne = Mathf.FloorToInt((angoloBassoDx.position.x - angoloAltoSx.position.x) / distanzaTraFili) + 1;
		listaSequin = new GameObject[righe * colonne];
		for (numeroSequin = 0; numeroSequin < listaSequin.Length; numeroSequin++)
		{
			Vector3 posizione = new Vector3(angoloAltoSx.position.x + numeroSequin % colonne * distanzaTraFili, angoloAltoSx.position.y - numeroSequin / colonne * gapTraRighe, containerSequin.position.z);
			GameObject pelo = Instantiate(prefabSequin, posizione, direzioneIniziale.rotation, containerSequin);
			Color colorePelo = coloriCausali.Length > 0 ? coloriCausali[Random.Range(0, coloriCausali.Length)] : colore;
			foreach (Renderer renderer in pelo.GetComponentsInChildren<Renderer>())
				renderer.material = new Material(materialeSequin) { color = colorePelo };
			listaSequin[numeroSequin] = pelo;
		}
	}

	private void Update()
	{
		if (isTouching) MuoviTrigger();
	}

	public void Suono() { AudioManager.Instance.PlayWithRandomPitch(suonoSequin[Random.Range(0, suonoSequin.Length)]); }

	/// <summary>
	/// The trigger eases toward the finger; accelerazione keeps the step, the way the stroke goes.
	/// </summary>
	private void MuoviTrigger()
	{
		Vector3 posizione = Vector3.Lerp(myTrans.position, wantedPos, velocitaLerp * Time.deltaTime);
		accelerazione = posizione - myTrans.position;
		myTrans.position = posizione;
	}

	/// <summary>
	/// Unity calls FixedUpdate on the physics timestep, not once per frame like Update.
	/// </summary>
	private void FixedUpdate()
	{
		if (!isTouching) return;
		foreach (Transform pelo in listaSequinToccati)
			OrientaSequin(pelo, accelerazione);
	}

	private float CoordinataZ(Transform trans, bool invertita = false) { return 0; }

	/// <summary> Destroys every hair made by Genera. </summary>
	public void Cancella()
	{
		foreach (GameObject pelo in listaSequin)
			Destroy(pelo);
		listaSequinToccati.Clear();
	}

	/// <summary> The trigger jumps under the finger. </summary>
	public void OnPress(Tocco tocco)
	{
		myTrans.position = wantedPos = new Vector3(tocco.posizioneMondo.x, tocco.posizioneMondo.y, myTrans.position.z);
	}

	public void Tocca(Tocco tocco)
	{
		wantedPos = new Vector3(tocco.posizioneMondo.x, tocco.posizioneMondo.y, myTrans.position.z);
		isTouching = true;
	}

	public void FinisciTratto(Tocco tocco)
	{
		isTouching = false;
		listaSequinToccati.Clear();
	}

	/// <summary>
	/// Unity calls these only when a collider on this object or on the other is marked as a trigger
	/// and at least one of the two has a Rigidbody.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (!listaSequinToccati.Contains(other.transform))
			listaSequinToccati.Add(other.transform);
	}

	/// <summary> A hair the stroke leaves stays flattened the way it went, with a rustle. </summary>
	private void OnTriggerExit(Collider other)
	{
		listaSequinToccati.Remove(other.transform);
		Suono();
	}

	/// <summary> Turns the hair a dampingRotazione step toward lying along direzione. </summary>
	public void OrientaSequin(Transform sequin, Vector3 direzione)
	{
		if (direzione == Vector3.zero) return;
		sequin.rotation = Quaternion.Slerp(sequin.rotation, Quaternion.LookRotation(direzione, Vector3.back), dampingRotazione);
	}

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
