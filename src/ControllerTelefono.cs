using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Controller for the rotary phone scene; touch arrives through OnPress, OnKeep and OnRelease, and
/// tilt arrives through Accelera.
/// </summary>
public class ControllerTelefono : MonoBehaviour
{
	/// <summary>
	/// The Header is attached to this private serialized field, so the "Parametri da variare"
	/// heading appears above angoloAttuale in the inspector.
	/// </summary>
	[SerializeField]
	[ReadOnly]
	[Header("Parametri da variare")]
	private float angoloAttuale;

	public float angoloMinimo;

	public float angoloMassimo;

	public float deltaAngoloMassimo;

	public float velocitaLerpAngoloVoluto;

	public float velocitaRitorno;

	public float angoloVoluto;

	public Box boxDraggable;

	/// <summary>
	/// From here on, public fields fall under the editor-references heading in the inspector.
	/// </summary>
	[Header("Riferimenti Unity editor")]
	public Transform containerDial;

	public Transform dial;

	public AudioSource audioSourceRitorno;

	public AudioSource audioSourceAndata;

	public AudioSource audioSourceTuTuu;

	public AudioClip suonoPirulino;

	public Transform cornetta;

	public AudioClip suonoCornettaUp;

	public Transform inclinazioneMinima;

	public Transform inclinazioneMassima;

	public Transform pernoCamera;

	public Draggable draggable;

	public float inclinazione;

	/// <summary>
	/// Serialized only so it shows in the inspector; it stays private to other scripts.
	/// </summary>
	[SerializeField]
	[ReadOnly]
	private bool dialPreso;

	private float angoloVecchio;

	[ReadOnly]
	[SerializeField]
	private float angoloPreso;

	private bool isReturning;

	private float oldAngolo;

	private Vector3 posizioneCornettaIniziale;

	private bool oldCornettaAbbassata = false;

	/// <summary>
	/// Tilting the device forward tilts the view toward inclinazioneMassima.
	/// </summary>
	public void Accelera(Vector3 accelerazione)
	{
		this.inclinazione = Mathf.Clamp01(-accelerazione.y);
	}

	private void Start()
	{
		this.posizioneCornettaIniziale = this.cornetta.position;
		this.angoloAttuale = this.angoloVoluto = this.oldAngolo = this.angoloMinimo;
		this.oldCornettaAbbassata = this.IsCornettaAbbassata();
	}

	/// <summary>
	/// The dial eases toward the wanted angle; let go, it runs back to angoloMinimo at
	/// velocitaRitorno degrees a second, clicking. The handset let go of goes back to its rest;
	/// lifted from it, the dial tone plays.
	/// </summary>
	private void Update()
	{
		if (this.isReturning)
		{
			this.SetAngoloVoluto(Mathf.MoveTowards(this.angoloVoluto, this.angoloMinimo, this.velocitaRitorno * Time.deltaTime));
			if (this.angoloVoluto <= this.angoloMinimo)
			{
				this.isReturning = false;
				this.audioSourceRitorno.Stop();
			}
		}
		this.angoloAttuale = Mathf.Lerp(this.angoloAttuale, this.angoloVoluto, this.velocitaLerpAngoloVoluto * Time.deltaTime);
		// The finger stop: a click when the dial reaches angoloMassimo.
		if (this.angoloVoluto >= this.angoloMassimo && this.oldAngolo < this.angoloMassimo)
		{
			this.audioSourceAndata.PlayOneShot(this.suonoPirulino);
		}
		this.oldAngolo = this.angoloVoluto;
		if (!this.draggable.IsDragged())
		{
			this.cornetta.position = Vector3.Lerp(this.cornetta.position, this.posizioneCornettaIniziale, 10f * Time.deltaTime);
		}
		bool cornettaAbbassata = this.IsCornettaAbbassata();
		if (cornettaAbbassata != this.oldCornettaAbbassata)
		{
			if (cornettaAbbassata)
			{
				this.audioSourceTuTuu.Stop();
			}
			else
			{
				this.audioSourceTuTuu.PlayOneShot(this.suonoCornettaUp);
				this.audioSourceTuTuu.Play();
			}
		}
		this.oldCornettaAbbassata = cornettaAbbassata;
	}

	private void LateUpdate()
	{
		this.dial.localEulerAngles = new Vector3(0f, 0f, -this.angoloAttuale);
		this.pernoCamera.rotation = Quaternion.Lerp(this.inclinazioneMinima.rotation, this.inclinazioneMassima.rotation, this.inclinazione);
	}

	public void OnPress(Tocco tocco)
	{
		this.dialPreso = true;
		this.isReturning = false;
		this.audioSourceRitorno.Stop();
		this.angoloVecchio = this.CalcolaAngolo(tocco.posizioneMondo);
	}

	/// <summary>
	/// The finger turns the dial clockwise by as much as it goes round the dial's centre, at most
	/// deltaAngoloMassimo a frame; the winding sound plays while it moves.
	/// </summary>
	public void OnKeep(Tocco tocco)
	{
		if (!this.dialPreso)
		{
			return;
		}
		float angolo = this.CalcolaAngolo(tocco.posizioneMondo);
		float delta = Mathf.Clamp(Mathf.DeltaAngle(this.angoloVecchio, angolo), -this.deltaAngoloMassimo, this.deltaAngoloMassimo);
		this.angoloVecchio = angolo;
		this.SetAngoloVoluto(this.angoloVoluto + delta);
		if (delta != 0f && !this.audioSourceAndata.isPlaying)
		{
			this.audioSourceAndata.Play();
		}
	}

	/// <summary>
	/// Clockwise angle, in degrees, of a world point round the dial's centre.
	/// </summary>
	private float CalcolaAngolo(Vector3 posizione)
	{
		Vector3 direzione = this.containerDial.InverseTransformPoint(posizione);
		return -Mathf.Atan2(direzione.y, direzione.x) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// Let go, a turned dial runs back to angoloMinimo with its clicks.
	/// </summary>
	public void OnRelease(Tocco tocco)
	{
		this.dialPreso = false;
		this.audioSourceAndata.Stop();
		if (this.angoloVoluto > this.angoloMinimo)
		{
			this.isReturning = true;
			this.audioSourceRitorno.Play();
		}
	}

	private void SetAngoloVoluto(float valore)
	{
		this.angoloVoluto = Mathf.Clamp(valore, this.angoloMinimo, this.angoloMassimo);
	}

	/// <summary>
	/// The handset is down while it lies inside boxDraggable (a box round its rest, in world units).
	/// </summary>
	private bool IsCornettaAbbassata()
	{
		Vector3 distanza = this.cornetta.position - this.boxDraggable.posizione;
		return Mathf.Abs(distanza.x) <= this.boxDraggable.dimensione.x / 2f && Mathf.Abs(distanza.y) <= this.boxDraggable.dimensione.y / 2f && Mathf.Abs(distanza.z) <= this.boxDraggable.dimensione.z / 2f;
	}
}
