using UnityEngine;
using UnityEngine.SceneManagement;

public class PezzoBento : MonoBehaviour
{
	public void Aggiorna(Vector3 posizioneBacchette)
	{
	}

	public bool ControllaSeOverlap()
	{
		// With an empty body, this always reports no overlap.
		return default(bool);
	}

	private void FixedUpdate()
	{
	}

	public void OnPress(Tocco tocco)
	{
	}

	public void OnRelease(Tocco tocco)
	{
	}

	public void Preso()
	{
	}

	public void Lasciato()
	{
	}

	private void OnDrawGizmos()
	{
	}

	/// <summary>
	/// The Header only groups the dimension fields in the Inspector.
	/// </summary>
	[Header("Dimensioni pezzo")]
	public float raggioPezzo;

	public bool isRettangolo;

	[EnableIf]
	public float lunghezzaPezzo;

	public Vector3 offsetGriglia;

	public ControllerBento controllerBento;

	public Transform colliderOverlap;

	public BoxCollider colliderPezzo;

	[ReadOnly]
	public bool isPreso;

	[ReadOnly]
	public bool isOverlapping;

	private int frameOverlapping;

	private Vector3 posizioneVoluta;

	private Vector3 ultimaPosizioneSafe;

	private bool deveAggiornare;

	private Vector3 posizioneBacchette;

	/// <summary>
	/// Public but hidden in the Inspector, so Unity still serializes it.
	/// </summary>
	[HideInInspector]
	public Vector3 offsetBacchette;

	/// <summary>
	/// SerializeField keeps this private timer serialized and visible to Unity.
	/// </summary>
	[ReadOnly]
	[SerializeField]
	private float timerPreso;

	[ReadOnly]
	[SerializeField]
	private bool canMove;
}
