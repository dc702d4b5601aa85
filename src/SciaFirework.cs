using System.Collections.Generic;
using UnityEngine;

public class SciaFirework : MonoBehaviour
{
	private void Start()
	{
		this.moduloEmissione = this.particella.emission;
		this.moduloOttenuto = true;
		// The child emission module is only taken when the child starts active, and the child is
		// then turned off.
		if (this.particellaFiglio.gameObject.activeSelf)
		{
			this.moduloEmissioneFiglio = this.particellaFiglio.emission;
			this.particellaFiglio.gameObject.SetActive(false);
		}
	}

	public void Disattiva()
	{
		this.disponibile = false;
		// Trail time 0 clears the trail; Attiva sets it back to 2 seconds.
		this.trail.time = 0f;
		this.particella.gameObject.SetActive(false);
	}

	public void Attiva()
	{
		this.PrendiModuloEmissione();
		this.disponibile = true;
		this.trail.time = 2f;
		this.particella.gameObject.SetActive(true);
	}

	/// <summary>
	/// Run by the fireworks controller every frame: the trail moves to the newest point the finger
	/// drew, and a pending command is applied once and then cleared, so each command acts on a
	/// single call.
	/// </summary>
	public void UpdateLoop()
	{
		if (this.posizioni.Count > 0)
		{
			base.transform.position = this.posizioni[this.posizioni.Count - 1].posizione;
		}
		if (this.comandoNextFrame == SciaFirework.Comando.Attiva)
		{
			this.moduloEmissione.enabled = true;
		}
		if (this.comandoNextFrame == SciaFirework.Comando.Disattiva)
		{
			this.moduloEmissione.enabled = false;
		}
		this.comandoNextFrame = SciaFirework.Comando.Nulla;
	}

	private void PrendiModuloEmissione()
	{
		this.moduloEmissione = this.particella.emission;
		this.moduloOttenuto = true;
		if (this.particellaFiglio.gameObject.activeSelf)
		{
			this.moduloEmissioneFiglio = this.particellaFiglio.emission;
		}
	}

	public ParticleSystem particella;

	public TrailRenderer trail;

	private ParticleSystem.EmissionModule moduloEmissione;

	public ParticleSystem particellaFiglio;

	private ParticleSystem.EmissionModule moduloEmissioneFiglio;

	private bool moduloOttenuto;

	[HideInInspector]
	public bool disponibile;

	private SciaFirework.Comando comandoNextFrame;

	/// <summary>
	/// The points the finger drew, newest last, each with the time it was drawn and its age.
	/// </summary>
	[HideInInspector]
	public List<PositionAgeData> posizioni = new List<PositionAgeData>();

	/// <summary>
	/// Set once the finger drawing this trail has lifted.
	/// </summary>
	[HideInInspector]
	public bool rilasciata;

	public Material material => trail.material;

	/// <summary>
	/// Whether the trail is free to be drawn again.
	/// </summary>
	public bool DaColorareBianca()
	{
		return disponibile;
	}

	/// <summary>
	/// The finger lifted: the trail's sparkles burst along what it drew.
	/// </summary>
	public void DequeueRiempimento()
	{
		if (!moduloOttenuto)
			PrendiModuloEmissione();
		moduloEmissione.enabled = true;
	}

	/// <summary>
	/// Stops the sparkles, or puts the whole trail away when they were never taken.
	/// </summary>
	public void FadeOutEmissionOrKill()
	{
		if (moduloOttenuto)
			moduloEmissione.enabled = false;
		else
			Disattiva();
	}

	public enum Comando
	{
		Attiva,
		Disattiva,
		Nulla
	}
}
