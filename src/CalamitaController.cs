/*
 * Spins a magnet that pulls sand grains. When attira is set, Start calls GiraCalamita after 0.25
 * s; GiraCalamita starts sounds and a fade, zeroes grain velocities and sets isGirando, and Invoke
 * calls FineGirata 3 s later. While isGirando is set, FixedUpdate turns the magnet and accelerates
 * nearby grains toward it. OnKeep aims the magnet at a touched point when it is not spinning, and
 * eases it back to zero rotation when the touch hits nothing. listaGranelli,
 * listaGranelliTransform and listaGranelliRigidbody are parallel arrays indexed together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CalamitaController : MonoBehaviour
{
	public IEnumerator Start()
	{
		if (this.attira)
		{
			yield return new WaitForSeconds(0.25f);
			this.GiraCalamita();
		}
		yield break;
	}

	/// <summary>
	/// Deactivates the first numeroGranelli / 2 grains, rounded down; e.g. 7 gives 3.
	/// </summary>
	public void DimezzaGranelli()
	{
		for (int i = 0; i < this.numeroGranelli / 2; i++)
		{
			this.listaGranelli[i].SetActive(false);
		}
	}

	public void FixedUpdate()
	{
		// Without attira, the z tilt is cleared every physics step while x and y are kept.
		if (!this.attira)
		{
			this.calamita.rotation = Quaternion.Euler(new Vector3(this.calamita.rotation.eulerAngles.x, this.calamita.rotation.eulerAngles.y, 0f));
		}
		if (!this.isGirando)
		{
			return;
		}
		this.calamita.eulerAngles = this.calamita.rotation.eulerAngles;
		Transform transformCalamita = this.calamita;
		// A 360-degree turn about any axis gives back the same orientation; the visible spin comes
		// from z growing by 360 / 3 = 120 degrees per second.
		transformCalamita.rotation = Quaternion.AngleAxis(360f, this.calamita.transform.TransformVector(Vector3.up)) * transformCalamita.rotation;
		Vector3 eulerAngles = this.calamita.eulerAngles + new Vector3(0f, 0f, Time.deltaTime * 360f / 3f);
		this.calamita.eulerAngles = eulerAngles;
		this.meshCalamita.eulerAngles = this.calamita.rotation.eulerAngles;
		for (int i = 0; i < this.listaGranelli.Length; i++)
		{
			// An acceleration of 9.81 times potenzaCalamita toward the magnet on every grain
			// within raggioCalamita of it.
			Vector3 distanza = this.calamita.position - this.listaGranelliTransform[i].position;
			if (distanza.magnitude <= this.raggioCalamita)
			{
				this.listaGranelliRigidbody[i].AddForce(distanza.normalized * 9.81f * this.potenzaCalamita, ForceMode.Acceleration);
			}
			Granello granello = this.listaGranelli[i].GetComponent<Granello>();
			// This code runs only while isGirando is set, so the Granello components are enabled
			// here.
			granello.enabled = this.isGirando;
		}
	}

	public void OnKeep(Tocco tocco)
	{
		if (tocco.hit.collider)
		{
			if (!this.isGirando)
			{
				// Eases toward the touch point by Time.deltaTime / 3 per call; while the magnet
				// spins, touches on a collider are ignored.
				this.calamita.LookAt2D(tocco.hit.point, 0f, 0f, Time.deltaTime / 3f);
				return;
			}
		}
		else
		{
			this.calamita.rotation = Quaternion.Lerp(this.calamita.rotation, Quaternion.Euler(new Vector3(0f, 0f, 0f)), Time.deltaTime * this.velocitaLerp);
		}
	}

	public void GiraCalamita()
	{
		// Nothing happens without attira, and a call during a spin does nothing.
		if (!this.attira)
		{
			return;
		}
		if (!this.isGirando)
		{
			AudioManager.Instance.UpdatedAudioSource(AudioManager.Instance.migliorSuonoRumoreSabbia, this.suonoSabbia);
			AudioManager.Instance.UpdatedAudioSource(AudioManager.Instance.migliorAccessorioCalamita, this.suonoGiraCalamita);
			ColorFade colorFade = this.fader.GetComponent<ColorFade>();
			colorFade.Animate(0.6f, colorFade.coloreBase, Color.black, 1f, this.fader, base.transform);
			this.isGirando = true;
			for (int i = 0; i < this.listaGranelli.Length; i++)
			{
				// Grain velocities are zeroed so the spin starts from rest.
				this.listaGranelliRigidbody[i].velocity = Vector3.zero;
			}
			LeaderboardScore.saveSpecialInputUsedSilent("CALAMITA");
			// The spin ends after one full turn.
			base.Invoke("FineGirata", 3f);
		}
	}

	private void FineGirata()
	{
		AudioManager.Instance.UpdatedAudioSource(AudioManager.Instance.migliorAccessorioCalamita, null);
		this.isGirando = false;
		// The same grains DimezzaGranelli would hide are deactivated at the end of every spin.
		for (int i = 0; i < this.numeroGranelli / 2; i++)
		{
			this.listaGranelli[i].SetActive(false);
		}
		int indiceGranello = this.numeroGranelli - 1;
		// The loop runs once per index from numeroGranelli - 1 down to numeroGranelli / 2, and
		// each pass pushes every rigidbody along the camera's forward; e.g. 10 grains give 5
		// passes.
		while (indiceGranello >= 0 && indiceGranello >= this.numeroGranelli / 2)
		{
			for (int j = 0; j < this.listaGranelliRigidbody.Length; j++)
			{
				this.listaGranelliRigidbody[j].AddForce(Camera.main.transform.forward * Time.deltaTime * 0.1f, ForceMode.Acceleration);
			}
			indiceGranello--;
		}
	}

	public bool attira;

	public int numeroGranelli;

	public float potenzaCalamita;

	public float raggioCalamita;

	public Transform calamita;

	public Transform meshCalamita;

	public GameObject prefabGranello;

	public Transform containerGranelli;

	public float velocitaLerp;

	public GameObject fader;

	public AudioClip suonoSabbia;

	public AudioClip suonoGiraCalamita;

	public GameObject[] listaGranelli;

	public Transform[] listaGranelliTransform;

	public Rigidbody[] listaGranelliRigidbody;

	public SpriteRenderer[] listaGranelliSpriteRenderer;

	public Transform limiteDX;

	public Transform limiteSX;

	public Transform limiteSU;

	public Transform limiteGIU;

	private bool isGirando;

	[ButtonInspector]
	[SerializeField]
	private bool inspector_bottone_21;
}
