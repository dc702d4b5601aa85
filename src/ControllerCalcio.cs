using System.Collections.Generic;
using UnityEngine;

public class ControllerCalcio : MonoBehaviour
{
	public void PoolInizializzato()
	{
		// The pool's callback: once the balls exist, the first one rolls in.
		EntraPalla();
	}

	public void OnExit(Tocco tocco)
	{
		// The finger flicking off the ball kicks it: the flick's direction picks the point of the
		// goal aimed at (sideways across it, upwards up to the crossbar).
		if (pallaCorrente == null || isEntrandoPalla)
			return;
		Vector2 flick = tocco.direzioneDaInizioTocco.normalized;
		Vector3 bersaglio = new Vector3(
			Mathf.Lerp(angoloBassoSinistraPorta.position.x, angoloAltoDestraPorta.position.x, 0.5f + flick.x / 2f),
			Mathf.Lerp(angoloBassoSinistraPorta.position.y, angoloAltoDestraPorta.position.y, Mathf.Clamp01(flick.y)),
			angoloAltoDestraPorta.position.z);
		LanciaPallaCorrente(tocco, (bersaglio - pallaCorrente.position).normalized, Time.time - tocco.orarioInizio);
	}

	private void LanciaPallaCorrente(Tocco tocco, Vector3 direzione, float tempoTocco)
	{
		// The quicker the flick, the stronger the kick, up to potenzaMassima.
		float potenza = Mathf.Min(potenzaMassima, modificatorePotenzaTiro / Mathf.Max(tempoTocco, 0.01f));
		pallaCorrente.isKinematic = false;
		pallaCorrente.AddForce(direzione * potenza, ForceMode.Impulse);
		particellaColpo.transform.position = pallaCorrente.position;
		particellaColpo.Play();
		AudioManager.Instance.Play(suoniPallaCalcio);
		pallaCorrente = null;
		EntraPalla();
	}

	public void EntraPalla()
	{
		// The next ball from the pool rolls from its spawn point onto the penalty spot at
		// velocitaEntrataPalla; it can be kicked once there.
		GameObject palla = poolPalle.Istanzia(posizioneSpawnPalla.position);
		pallaCorrente = palla.GetComponent<Rigidbody>();
		pallaCorrente.isKinematic = true;
		listaPalleInCampo.Add(palla);
		numeroPalleInCampo = listaPalleInCampo.Count;
		isEntrandoPalla = true;
		float tempo = Vector3.Distance(posizioneSpawnPalla.position, posizioneDischetto.position) / velocitaEntrataPalla;
		LorrariaTween.Muovi(palla, posizioneDischetto.position, tempo).SetOnComplete(() => isEntrandoPalla = false);
	}

	[Header("Valori della calciata")]
	public float velocitaEntrataPalla;

	public float potenzaMassima;

	public float modificatorePotenzaTiro;
	
	[Header("Partciella colpo")]
	public ParticleSystem particellaColpo;

	public Transform angoloBassoSinistraPorta;

	public AudioClip[] suoniPallaCalcio;

	public Transform angoloAltoDestraPorta;

	public Transform posizioneSpawnPalla;

	public Transform posizioneDischetto;

	public PoolSystem poolPalle;

	public Rigidbody pallaCorrente;

	[Header("NumeroPalleInCampo")]
	[ReadOnly]
	public int numeroPalleInCampo;

	public List<GameObject> listaPalleInCampo;

	private bool isEntrandoPalla;
	
	[ButtonInspector]
	[EnableInPlayMode]
	[SerializeField]
	private bool inspector_bottone_25;
}
