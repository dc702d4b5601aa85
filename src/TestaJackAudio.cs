/*
 * A cable plug the user drags. Inizializza stores the controller and wires the draggable's grab
 * and release callbacks; while held, Update places the mesh on the check anchor and moves two
 * cable handles, the head toward a point under the pointer and the rear one behind it, bending the
 * cable. Box casts against the controller's socket masks lift the head over sockets. When the plug
 * sits in a socket, the head stays put and only the rear handle follows.
 */
using UnityEngine;

public class TestaJackAudio : MonoBehaviour
{
	private void Start()
	{
	}

	public void Inizializza(float valoreAltezza, ColoreCavetto colore, ControllerJackAudio controller)
	{
		this.altezzaManigliaCasuale = valoreAltezza;
		this.controller = controller;
		this.CambiaColore(colore);
		// The controller must be set before this, since CambiaColore reads its material deck.
		this.draggable.Inizializza(controller.mainCamera, new Draggable.VoidDelegate(this.OnPreso), new Draggable.VoidDelegate(this.OnLasciato));
	}

	public void CambiaColore(ColoreCavetto colore)
	{
		// Renderer.materials returns a copy, so slot 0 is replaced in the array and the whole
		// array is assigned back.
		Material[] materials = this.meshCappuccio.materials;
		Material[] materiali = this.controller.mazzoMateriali.materiali;
		// The cable colour's enum value indexes the controller's material list.
		materials[0] = materiali[(int)colore];
		this.meshCappuccio.materials = materials;
		this.coloreCavetto = colore;
	}

	private void Update()
	{
		if (this.draggable == null)
		{
			return;
		}
		if (this.isInMano)
		{
			this.mesh.position = this.posizioneCheckSphere.position;
			this.mesh.rotation = this.posizioneCheckSphere.rotation;
			Vector3 position = this.posizioneCheckSphere.position;
			Vector3 up = this.posizioneCheckSphere.up;
			// The target sits below the anchor by the drag offset plus this plug's random height,
			// and ahead by the x offset plus 0.25.
			Vector3 worldPoint = position - up * (this.draggable.offset.y + this.altezzaManigliaCasuale);
			worldPoint += this.posizioneCheckSphere.forward * (this.draggable.offset.x + 0.25f);
			// Syncing moves the physics scene to the transforms just set, so the box casts below
			// see the current pose.
			Physics.SyncTransforms();
			worldPoint = this.controller.mainCamera.WorldToScreenPoint(worldPoint);
			Vector3 mousePosition = Input.mousePosition;
			Vector3 screenHandle = Input.mousePosition;
			// Both the target and the mouse are projected at depth 0.25 so their world points are
			// comparable.
			worldPoint.z = (mousePosition.z = 0.25f);
			// This point has the mouse x and the target's screen y; its world offset from the
			// mouse gives the vertical gap used for the angle.
			screenHandle.y = worldPoint.y;
			Vector3 puntoMouse = this.controller.mainCamera.ScreenToWorldPoint(mousePosition);
			Vector3 puntoManiglia = this.controller.mainCamera.ScreenToWorldPoint(screenHandle);
			Vector3 scartoVerticale = puntoManiglia - puntoMouse;
			Vector3 puntoTesta = worldPoint;
			// Depth shrinks by up to 1 depending on how the camera's right axis lines up with the
			// controller's cameraRight forward.
			puntoTesta.z += Mathf.Clamp(Vector3.Dot(this.controller.mainCamera.transform.right, this.controller.cameraRight.forward), -1f, 0f);
			puntoTesta = this.controller.mainCamera.ScreenToWorldPoint(puntoTesta);
			// Handles move only when the pointer is more than 0.05 world units from the head
			// target, which keeps them still near it.
			if (Vector3.Distance(this.controller.mainCamera.ScreenToWorldPoint(Input.mousePosition), puntoTesta) > 0.05f)
			{
				if (this.incavo == null)
				{
					this.manigliaTesta.position = puntoTesta;
				}
				Vector3 direzioneCavo = this.manigliaIndietro.position - this.manigliaTesta.position;
				Vector3 from = Input.mousePosition - worldPoint;
				Vector3 latoPuntatore = Vector3.Cross(from, worldPoint);
				// Signed angle between the directions from the camera past the cable and past the
				// vertical gap, around the camera's right axis, which sets the rear yaw.
				float angolo = Vector3.SignedAngle((this.controller.mainCamera.transform.position - direzioneCavo).normalized, (this.controller.mainCamera.transform.position - scartoVerticale).normalized, this.controller.mainCamera.transform.right);
				float y = Mathf.Clamp(Vector3.Dot(position, scartoVerticale), -1f, 1f);
				// The cross product's z tells which side of the target the pointer is on, flipping
				// the angle's sign.
				if (latoPuntatore.z > 0f)
				{
					angolo *= -1f;
				}
				if (this.incavo != null)
				{
					// In a socket the rear handle drifts toward the head target; free, it trails 2
					// units behind the anchor.
					this.manigliaIndietro.position = Vector3.Lerp(this.manigliaIndietro.position, puntoTesta, Time.deltaTime * 10f);
				}
				else
				{
					this.manigliaIndietro.position = Vector3.Lerp(this.manigliaIndietro.position, this.posizioneCheckSphere.position + this.posizioneCheckSphere.forward * -2f, Time.deltaTime * 10f);
				}
				float y2 = -angolo * y;
				this.manigliaIndietro.rotation = Quaternion.Lerp(this.manigliaIndietro.rotation, Quaternion.Euler(0f, y2, 0f) * this.posizioneCheckSphere.rotation * Quaternion.Euler(0f, 90f, 0f), Time.deltaTime * 10f);
				if (this.incavo != null)
				{
					return;
				}
				Vector3 origin = this.manigliaTesta.position + this.manigliaTesta.up * 0.1f;
				// Cast length grows as the head tilts up and as the rear handle points down, so a
				// tilted plug finds a socket from farther away.
				if (Physics.BoxCast(origin, new Vector3(0.1f, 0.075f, 0.1f), -this.manigliaTesta.up, this.manigliaTesta.rotation, 0.5f + this.manigliaTesta.up.y * 0.7f + -Mathf.Clamp(this.manigliaIndietro.up.y, -100f, 0f) * 0.6f, this.controller.masksIncavo))
				{
					// Over a socket the head rises 1 millimetre a frame and turns toward a fixed
					// upright pose instead of following the pointer.
					this.manigliaTesta.Translate(new Vector3(0f, 0.001f, 0f));
					this.manigliaTesta.rotation = Quaternion.Lerp(this.manigliaTesta.rotation, Quaternion.Euler(1f, 90f, 0f), 50f * Time.deltaTime);
				}
				else
				{
					this.manigliaTesta.rotation = Quaternion.Lerp(this.manigliaTesta.rotation, this.manigliaIndietro.rotation, 50f * Time.deltaTime);
					this.manigliaTesta.position = Vector3.Lerp(this.manigliaTesta.position, puntoTesta, Time.deltaTime * 10f);
				}
				// A shorter second cast: with nothing below, the rear handle catches up with the
				// head faster, at rate 15.
				if (!Physics.BoxCast(this.manigliaTesta.position + this.manigliaTesta.up * 0.1f, new Vector3(0.1f, 0.075f, 0.1f), -this.manigliaTesta.up, this.manigliaTesta.rotation, 0.3f + this.manigliaTesta.up.y * 0.5f + -Mathf.Clamp(this.manigliaIndietro.up.y, -100f, 0f) * 0.75f, this.controller.masksIncavo))
				{
					this.manigliaIndietro.position = Vector3.Lerp(this.manigliaIndietro.position, puntoTesta, Time.deltaTime * 15f);
				}
			}
		}
	}

	private void OnDrawGizmosSelected()
	{
	}

	public void OnPreso()
	{
		this.isInMano = true;
		if (this.incavo != null)
		{
			// Grabbing a plug that is in a socket first asks the socket to release it.
			this.incavo.RilasciaJack(this, false);
		}
	}

	public void OnLasciato()
	{
		this.isInMano = false;
	}

	/// <summary>
	/// The plug goes into a socket or comes out of it.
	/// </summary>
	public void Inserito(bool valore)
	{
		this.isOnIncavo = valore;
	}

	[ReadOnly]
	public ColoreCavetto coloreCavetto;

	[ReadOnly]
	public ControllerJackAudio controller;

	public MeshRenderer meshCappuccio;

	public Transform manigliaTesta;

	public Transform manigliaIndietro;

	public Transform posizioneCheckSphere;

	public Transform mesh;

	public Draggable draggable;

	public Rigidbody myRigidbody;

	[ReadOnly]
	public bool isInMano;

	[ReadOnly]
	public bool isOnIncavo;

	[ReadOnly]
	public IncavoJackAudio incavo;

	[ReadOnly]
	[SerializeField]
	private float altezzaManigliaCasuale;

	[SerializeField]
	private Collider[] colliderNelRaggio;
}
