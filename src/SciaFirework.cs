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
	/// Applies a pending command once and then clears it, so each command acts on a single call.
	/// </summary>
	public void UpdateLoop()
	{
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

	public enum Comando
	{
		Attiva,
		Disattiva,
		Nulla
	}
}
