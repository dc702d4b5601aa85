/*
 * Turns touch input into motion and sound for the parts of a fidget cube: push buttons, a rolling
 * sphere, a two-state switch, gears, a joystick, a rotating dial and a breathe pad. Each part has
 * public handlers that the touch code calls with a Tocco carrying screen drag deltas and a world
 * position. Most motion runs through DOTween, and a running tween is killed before a new one
 * starts on the same transform. Per-part flags are shared across calls: joystickToccato is cleared
 * in every Update, the sphere lock is set by Update and cleared by GiraSfera, and the dial and
 * breathe flags last until their Lascia handler runs.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class FidgetCube : MonoBehaviour
{
	public Color[] coloriCasuali;

	public Material materialePlastica;

	[Header("Bottoni Cubo")]
	public Transform[] bottoni;

	public float velocitaBottoni;

	public float rientranzaBottoni;

	public AudioClip suonoBottone;

	/// <summary>
	/// One flag per entry of bottoni, sized in Start. A button that is already pressed ignores
	/// further presses until it is released.
	/// </summary>
	private bool[] isBottoneAnimating;

	[Header("Sfere Cubo")]
	public Transform sfera;

	public Transform sferaY;

	public float velocitaRotazioneSferaY;

	public float velocitaRotazioneSferaX;

	public AudioClip suonoSfera;

	/// <summary>
	/// When false, horizontal drags no longer roll the sphere around its local Z axis.
	/// </summary>
	private bool canGiraSfera;

	[Header("Interruttore Cubo")]
	public Transform interruttore;

	public float velocitaInterruttore;

	private bool interruttoreAcceso;

	public AudioClip suonoInterrutore;

	public BoxCollider boxColliderInterruttoreSu;

	public BoxCollider boxColliderInterruttoreGiu;

	[Header("Ingranaggi Cubo")]
	public Transform[] ingranaggi;

	public float velocitaIngranaggio;

	/// <summary>
	/// Index into ingranaggi used by GiraIngranaggio. It starts at 0 until PrendiIngranaggio picks
	/// another.
	/// </summary>
	private int ingranaggioAttivo;

	public AudioClip suonoIngranaggio;

	[Header("Joystick Cubo")]
	public Transform joystick;

	public Transform centroJoystick;

	public Transform colliderJoystick;

	private Vector3 scalaInizialeColliderJoystick;

	public float inclinazioneJoystick;

	public AudioClip suonoJoystick;

	public AudioSource audioSourceJoystick;

	/// <summary>
	/// Cleared in every Update, so it stays true only while EntraJoystick or KeepJoystick keeps
	/// setting it again.
	/// </summary>
	private bool joystickToccato;

	[Header("Girello Cubo")]
	public Transform girello;

	public Transform centroGirello;

	public Transform colliderGirello;

	private Vector3 scalaInizialeColliderGirello;

	public float velocitaRotazioneGirello;

	private float oldAngoloGirello;

	private float angoloGirello;

	public AudioClip suonoGirello;

	public AudioSource audioSourceGirello;

	private bool girelloToccato;

	[Header("Breathe")]
	public AudioClip suonoBreathe;

	public AudioSource audioSourceBreathe;

	private bool breatheToccato;

	private void Start()
	{
		// Each button gets its own random colour. coloriCasuali needs at least one entry, because
		// Random.Range(0, n) with ints never returns n.
		this.isBottoneAnimating = new bool[this.bottoni.Length];
		for (int i = 0; i < this.bottoni.Length; i++)
		{
			this.bottoni[i].transform.GetComponent<Renderer>().material.color = this.coloriCasuali[UnityEngine.Random.Range(0, this.coloriCasuali.Length)];
		}
		this.sferaY.transform.GetComponent<Renderer>().sharedMaterial = this.materialePlastica;
		this.scalaInizialeColliderJoystick = this.colliderJoystick.localScale;
		this.scalaInizialeColliderGirello = this.colliderGirello.localScale;
	}

	private void Update()
	{
		// localEulerAngles reports angles in the range 0 to 360, so this catches a Z tilt of more
		// than 30 degrees either way: 40 or 320 trips it, while 20 or 340 does not. The tilt is
		// then reset to 0 and sideways rolling is locked.
		if (this.sfera.localEulerAngles.z > 30f && this.sfera.localEulerAngles.z < 330f)
		{
			this.canGiraSfera = false;
			this.sfera.localEulerAngles = new Vector3(this.sfera.localEulerAngles.x, this.sfera.localEulerAngles.y, 0f);
		}
		this.joystickToccato = false;
	}

	public void Prova()
	{
	}

	public void PremiBottone(int tasto)
	{
		if (!this.isBottoneAnimating[tasto])
		{
			this.isBottoneAnimating[tasto] = true;
			this.bottoni[tasto].DOKill(false);
			// Pressing moves to half the depth in half the time; the flag stays set when the
			// tween ends, so a release arriving after it still moves the button back out.
			this.bottoni[tasto].DOLocalMoveZ(-(this.rientranzaBottoni / 2f), this.velocitaBottoni / 2f, false);
			AudioManager.Instance.Play(this.suonoBottone, 1f, 0f, 0.4f);
		}
	}

	public void RilasciaBottone(int tasto)
	{
		if (this.isBottoneAnimating[tasto])
		{
			this.isBottoneAnimating[tasto] = false;
			this.bottoni[tasto].DOKill(false);
			this.bottoni[tasto].DOLocalMoveZ(0f, this.velocitaBottoni, false).OnComplete(() => this.isBottoneAnimating[tasto] = false);
		}
	}

	public void GiraSfera(Tocco tocco)
	{
		Vector3 a = default(Vector3);
		// Vertical drag rolls the sphere about local X. For example, a delta y of 10 with a speed
		// of 50 and a deltaTime of 0.02 gives -10 degrees.
		a.x = -tocco.deltaPosizioneSchermo.y * this.velocitaRotazioneSferaY * Time.deltaTime;
		if (this.canGiraSfera)
		{
			a.z = tocco.deltaPosizioneSchermo.x * this.velocitaRotazioneSferaX * Time.deltaTime;
		}
		this.sfera.transform.Rotate(a, Space.Self);
		// The lock from Update is lifted once the Z angle reads between 0 and 180 after this
		// rotation.
		if (this.sfera.localEulerAngles.z >= 0f && this.sfera.localEulerAngles.z <= 180f)
		{
			this.canGiraSfera = true;
		}
	}

	public void AzionaInterruttore()
	{
		// Killing first lets a quick second tap reverse a switch that is still moving.
		this.interruttore.DOKill(false);
		if (!this.interruttoreAcceso)
		{
			this.interruttoreAcceso = true;
			// The on position is 65 degrees about local X, and the off position below is 115
			// degrees.
			Quaternion endValue = new Quaternion(Quaternion.Euler(65f, 0f, 0f).x, Quaternion.Euler(65f, 0f, 0f).y, Quaternion.Euler(65f, 0f, 0f).z, Quaternion.Euler(65f, 0f, 0f).w);
			this.interruttore.DOLocalRotateQuaternion(endValue, this.velocitaInterruttore, false);
			// Both colliders are toggled rather than set. They stay opposite only if they start
			// opposite in the scene.
			this.boxColliderInterruttoreGiu.enabled = !this.boxColliderInterruttoreGiu.enabled;
			this.boxColliderInterruttoreSu.enabled = !this.boxColliderInterruttoreSu.enabled;
			AudioManager.Instance.Play(this.suonoInterrutore, 1f, 0f, 0.1f);
			return;
		}
		this.interruttoreAcceso = false;
		Quaternion endValue2 = new Quaternion(Quaternion.Euler(115f, 0f, 0f).x, Quaternion.Euler(115f, 0f, 0f).y, Quaternion.Euler(115f, 0f, 0f).z, Quaternion.Euler(115f, 0f, 0f).w);
		this.interruttore.DOLocalRotateQuaternion(endValue2, this.velocitaInterruttore, false);
		this.boxColliderInterruttoreGiu.enabled = !this.boxColliderInterruttoreGiu.enabled;
		this.boxColliderInterruttoreSu.enabled = !this.boxColliderInterruttoreSu.enabled;
		AudioManager.Instance.Play(this.suonoInterrutore, 1f, 0f, 0.1f);
	}

	public void PrendiIngranaggio(int val)
	{
		this.ingranaggioAttivo = val;
	}

	public void GiraIngranaggio(Tocco tocco)
	{
		Vector3 a = default(Vector3);
		// Vertical drag spins the selected gear about its local Y axis. It uses
		// velocitaRotazioneSferaX as its speed.
		a.y = -tocco.deltaPosizioneSchermo.y * this.velocitaRotazioneSferaX * Time.deltaTime;
		this.ingranaggi[this.ingranaggioAttivo].transform.Rotate(a, Space.Self);
	}

	public void EntraJoystick()
	{
		this.joystickToccato = true;
	}

	public void KeepJoystick(Tocco tocco)
	{
		// Setting the flag before GiraJoystick keeps the sound on and the stick from snapping back
		// during a held drag.
		this.joystickToccato = true;
		this.GiraJoystick(tocco);
	}

	public void GiraJoystick(Tocco tocco)
	{
		this.colliderJoystick.position = tocco.posizioneMondo;
		// Zeroing the local height keeps the collider on the base plane, so the distance below
		// measures only horizontal reach.
		this.colliderJoystick.localPosition = new Vector3(this.colliderJoystick.localPosition.x, 0f, this.colliderJoystick.localPosition.z);
		this.joystick.LookAt(this.colliderJoystick);
		// The stick turns only about Y to face the touch, and its tilt is applied next.
		this.joystick.localEulerAngles = new Vector3(0f, this.joystick.localEulerAngles.y, 0f);
		this.centroJoystick.LookAt(this.colliderJoystick);
		Vector3 localPosition = this.centroJoystick.localEulerAngles;
		// Tilt grows as the touch moves away from the centre. With inclinazioneJoystick 1 and a
		// distance of 0.4, x = -(1 - 0.4) * 15 = -9 degrees. The other components are zeroed, so
		// only this value is used from the copied angles.
		localPosition.x = -(this.inclinazioneJoystick - Vector3.Distance(this.colliderJoystick.position, this.centroJoystick.position)) * 15f;
		localPosition.y = 0f;
		localPosition.z = 0f;
		this.joystick.DOKill(false);
		this.joystick.DOLocalRotate(localPosition, 0.1f, RotateMode.Fast);
		if (this.joystickToccato)
		{
			this.audioSourceJoystick.volume = 0.3f;
		}
		else
		{
			this.audioSourceJoystick.volume = 0f;
		}
		// With no touch this frame and the stick still tilted outside the 1 to 355 degree band,
		// the collider returns to the centre and slides back to local x,z 0 over 0.5 s.
		if (!this.joystickToccato && this.joystick.localEulerAngles.x > 1f && this.joystick.localEulerAngles.x < 355f)
		{
			this.colliderJoystick.position = this.centroJoystick.position;
			this.colliderJoystick.DOLocalMove(new Vector3(0f, this.colliderJoystick.localPosition.y, 0f), 0.5f, false);
		}
	}

	public void LasciaJoystick()
	{
		this.joystickToccato = false;
		this.colliderJoystick.position = this.centroJoystick.position;
		this.colliderJoystick.DOLocalMove(new Vector3(0f, this.colliderJoystick.localPosition.y, 0f), 0.5f, false);
	}

	public void EntraGirello()
	{
		this.girelloToccato = true;
		// Matching the old angle to the current one stops the first drag frame from counting a
		// stale change as motion.
		this.oldAngoloGirello = this.angoloGirello;
	}

	public void KeepGirello(Tocco tocco)
	{
		this.girelloToccato = true;
		this.GiraGirello(tocco);
	}

	public void GiraGirello(Tocco tocco)
	{
		this.colliderGirello.position = tocco.posizioneMondo;
		this.colliderGirello.localPosition = new Vector3(this.colliderGirello.localPosition.x, 0f, this.colliderGirello.localPosition.z);
		this.girello.LookAt(this.colliderGirello);
		this.girello.localEulerAngles = new Vector3(0f, this.girello.localEulerAngles.y, 0f);
		this.centroGirello.LookAt(this.colliderGirello);
		Vector3 localPosition = this.centroGirello.localEulerAngles;
		localPosition.x = 0f;
		localPosition.y = 0f;
		// The dial turns about local Z by the touch distance from its centre minus
		// inclinazioneJoystick.
		localPosition.z = -this.inclinazioneJoystick + Vector3.Distance(this.colliderGirello.position, this.centroGirello.position);
		this.girello.DOKill(false);
		this.girello.DOLocalRotate(localPosition, 0.05f, RotateMode.Fast);
		// The angle is read before the new 0.05 s tween has advanced. The sound plays only when
		// that reading differs from the previous call.
		this.angoloGirello = this.girello.localEulerAngles.z;
		if (this.oldAngoloGirello != this.angoloGirello)
		{
			this.audioSourceGirello.volume = 0.3f;
			this.audioSourceGirello.pitch = 1f;
		}
		else
		{
			this.audioSourceGirello.volume = 0f;
			this.audioSourceGirello.pitch = 1f;
		}
		this.oldAngoloGirello = this.angoloGirello;
		if (!this.girelloToccato)
		{
			this.colliderGirello.position = this.centroGirello.position;
			this.colliderGirello.DOLocalMove(new Vector3(0f, this.colliderGirello.localPosition.y, 0f), 0.5f, false);
		}
	}

	public void LasciaGirello()
	{
		this.girelloToccato = false;
		this.colliderGirello.position = this.centroGirello.position;
		this.colliderGirello.DOLocalMove(new Vector3(0f, this.colliderGirello.localPosition.y, 0f), 0.5f, false);
	}

	public void Breathe(Tocco tocco)
	{
		// The sound plays once per touch, at a slightly random pitch from 0.95 to 1.05.
		// LasciaBreathe clears the flag so the next touch can play it again.
		if (!this.breatheToccato)
		{
			this.breatheToccato = true;
			Debug.Log("BREATHE OK");
			this.audioSourceBreathe.volume = 0.2f;
			this.audioSourceBreathe.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
			this.audioSourceBreathe.Play();
		}
	}

	public void KeepBreathe(Tocco tocco)
	{
		Debug.Log("KEEP BREATHE OK");
		if (!this.breatheToccato)
		{
			this.breatheToccato = true;
			Debug.Log("BREATHE OK");
			this.audioSourceBreathe.volume = 0.2f;
			this.audioSourceBreathe.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
			this.audioSourceBreathe.Play();
		}
	}

	public void EntraBreathe()
	{
	}

	public void LasciaBreathe()
	{
		this.breatheToccato = false;
	}
}
