using UnityEngine;
using UnityEngine.SceneManagement;

public class PezzoBento : MonoBehaviour
{
	/// <summary>
	/// The chopsticks are at posizioneBacchette: the piece goes after them, offsetBacchette away.
	/// </summary>
	public void Aggiorna(Vector3 posizioneBacchette)
	{
		this.posizioneBacchette = posizioneBacchette;
		posizioneVoluta = posizioneBacchette + offsetBacchette;
		deveAggiornare = true;
	}

	/// <summary>
	/// Whether another collider of the layerMaskColliders is within the piece's shape at
	/// colliderOverlap: a circle of raggioPezzo, or a bar lunghezzaPezzo long for a rectangle.
	/// </summary>
	public bool ControllaSeOverlap()
	{
		Collider[] colliders = isRettangolo
			? Physics.OverlapBox(colliderOverlap.position, new Vector3(lunghezzaPezzo / 2, raggioPezzo, raggioPezzo), colliderOverlap.rotation, controllerBento.layerMaskColliders)
			: Physics.OverlapSphere(colliderOverlap.position, raggioPezzo, controllerBento.layerMaskColliders);
		foreach (Collider collider in colliders)
			if (!collider.transform.IsChildOf(transform)) return true;
		return false;
	}

	/// <summary>
	/// A piece in hand eases toward the chopsticks, on the box's grid when over the box, and
	/// remembers the last place where it overlapped nothing.
	/// </summary>
	private void FixedUpdate()
	{
		if (!isPreso || !canMove) return;
		timerPreso += Time.fixedDeltaTime;
		if (!deveAggiornare) return;
		Vector3 posizione = posizioneVoluta;
		if (controllerBento.IsInBento(transform))
		{
			posizione.x = Mathf.Round((posizione.x - offsetGriglia.x) / controllerBento.larghezzaGriglia) * controllerBento.larghezzaGriglia + offsetGriglia.x;
			posizione.z = Mathf.Round((posizione.z - offsetGriglia.z) / controllerBento.larghezzaGriglia) * controllerBento.larghezzaGriglia + offsetGriglia.z;
		}
		transform.position = Vector3.Lerp(transform.position, posizione, controllerBento.velocitaSnap * Time.fixedDeltaTime);
		isOverlapping = ControllaSeOverlap();
		if (isOverlapping) frameOverlapping++;
		else
		{
			frameOverlapping = 0;
			ultimaPosizioneSafe = transform.position;
		}
	}

	public void OnPress(Tocco tocco)
	{
		if (controllerBento.canTap && !controllerBento.haPezzoInMano) controllerBento.PrendiPezzoBento(this, transform.position);
	}

	public void OnRelease(Tocco tocco)
	{
		if (isPreso) controllerBento.LasciaPezzo(this);
	}

	public void Preso()
	{
		isPreso = true;
		canMove = true;
		timerPreso = 0;
		posizioneVoluta = ultimaPosizioneSafe = transform.position;
	}

	/// <summary>
	/// Let go over another piece, it goes back to the last place where it fitted.
	/// </summary>
	public void Lasciato()
	{
		isPreso = false;
		canMove = false;
		deveAggiornare = false;
		if (isOverlapping) transform.position = ultimaPosizioneSafe;
		isOverlapping = false;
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
