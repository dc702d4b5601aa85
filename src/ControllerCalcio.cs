using System.Collections.Generic;
using UnityEngine;

// Token: 0x020001E2 RID: 482
public class ControllerCalcio : MonoBehaviour
{
	// Token: 0x06000D6C RID: 3436 RVA: 0x00CBAA88 File Offset: 0x00CBAA88
	public void PoolInizializzato()
	{
		// The pool's callback: once the balls exist, the first one rolls in.
		EntraPalla();
	}

	// Token: 0x06000D6D RID: 3437 RVA: 0x00CBAAC4 File Offset: 0x00CBAAC4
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

	// Token: 0x06000D6E RID: 3438 RVA: 0x00CBAB30 File Offset: 0x00CBAB30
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

	// Token: 0x06000D6F RID: 3439 RVA: 0x00CBAA8C File Offset: 0x00CBAA8C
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

	// Token: 0x04000EA1 RID: 3745
	[Header("Valori della calciata")]
	public float velocitaEntrataPalla;

	// Token: 0x04000EA2 RID: 3746
	public float potenzaMassima;

	// Token: 0x04000EA3 RID: 3747
	public float modificatorePotenzaTiro;
	
	// Token: 0x04000EA4 RID: 3748
	[Header("Partciella colpo")]
	public ParticleSystem particellaColpo;

	// Token: 0x04000EA5 RID: 3749
	public Transform angoloBassoSinistraPorta;

	// Token: 0x04000EA6 RID: 3750
	public AudioClip[] suoniPallaCalcio;

	// Token: 0x04000EA7 RID: 3751
	public Transform angoloAltoDestraPorta;

	// Token: 0x04000EA8 RID: 3752
	public Transform posizioneSpawnPalla;

	// Token: 0x04000EA9 RID: 3753
	public Transform posizioneDischetto;

	// Token: 0x04000EAA RID: 3754
	public PoolSystem poolPalle;

	// Token: 0x04000EAB RID: 3755
	public Rigidbody pallaCorrente;

	// Token: 0x04000EAC RID: 3756
	[Header("NumeroPalleInCampo")]
	[ReadOnly]
	public int numeroPalleInCampo;

	// Token: 0x04000EAD RID: 3757
	public List<GameObject> listaPalleInCampo;

	// Token: 0x04000EAE RID: 3758
	private bool isEntrandoPalla;
	
	// Token: 0x04000EAF RID: 3759
	[ButtonInspector]
	[EnableInPlayMode]
	[SerializeField]
	private bool inspector_bottone_25;
}
