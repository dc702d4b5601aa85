/*
 * Runs a sawing minigame. While a touch is held, OnKeep slides the saw along its blade and adds
 * the length of each stroke to the progress of the current slice. That progress lowers the saw,
 * and once it reaches progressoMassimo the slice is released and a fresh one spawned. OnPress and
 * OnRelease set the spacing of the sawdust, Update lets the camera pivot follow the saw, and
 * scrittaPunteggio shows how many slices have been cut.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControllerSega : MonoBehaviour
{
	private void Start()
	{
		// Shows the slice count at start, when tagli is still 0.
		this.scrittaPunteggio.text = this.tagli.ToString();
	}

	public void MuoviVisuale(Vector3 accelerazione)
	{
	}

	private void Update()
	{
		if (this.isCambiandoTrancio)
		{
			return;
		}
		// Each frame the pivot covers 10*deltaTime of its remaining gap. It heads toward
		// pernoCameraSu while the saw is below that marker, toward pernoCameraGiu while the saw is
		// above that one, and in between it stays put.
		if (this.sega.position.y < this.pernoCameraSu.position.y)
		{
			this.pernoCamera.position = new Vector3(this.pernoCamera.position.x, Mathf.Lerp(this.pernoCamera.position.y, this.pernoCameraSu.position.y, 10f * Time.deltaTime), this.pernoCamera.position.z);
		}
		else if (this.sega.position.y > this.pernoCameraGiu.position.y)
		{
			this.pernoCamera.position = new Vector3(this.pernoCamera.position.x, Mathf.Lerp(this.pernoCamera.position.y, this.pernoCameraGiu.position.y, 10f * Time.deltaTime), this.pernoCamera.position.z);
		}
	}

	private void TrancioTagliato()
	{
		this.progresso = 0f;
	}

	/// <summary>
	/// The finger pushes the saw back and forth along its blade (posizioneSegaMinima to
	/// posizioneSegaMassima); every stroke cuts deeper and the stroke sinks from
	/// posizioneSegaMinimaProgresso_0 to _1, until at progressoMassimo the slice falls.
	/// </summary>
	public void OnKeep(Tocco tocco)
	{
		if (this.isCambiandoTrancio)
		{
			return;
		}
		// posizioneSega is an offset from posizioneSegaMinima along this axis, not a world
		// position.
		Vector3 asse = this.posizioneSegaMassima.position - this.posizioneSegaMinima.position;
		this.oldPosizioneSega = this.posizioneSega;
		// Projecting onto the axis drops any part of the finger's move that runs across the blade,
		// so only motion along it counts.
		this.posizioneSega = Vector3.Project(this.posizioneSega + tocco.deltaPosizioneMondo * this.velocitaSega, asse);
		// A negative dot product means the offset points behind the start, so it is clamped to
		// zero; an offset longer than the axis is clamped to the far end.
		if (Vector3.Dot(this.posizioneSega, asse) < 0f)
		{
			this.posizioneSega = Vector3.zero;
		}
		else if (this.posizioneSega.sqrMagnitude > asse.sqrMagnitude)
		{
			this.posizioneSega = asse;
		}
		// Movement in either direction adds to progress, so each push and each pull deepens the
		// cut; a stroke held at a clamped end adds nothing.
		this.progresso += Vector3.Distance(this.posizioneSega, this.oldPosizioneSega);
		this.progressoNormalizzato = Mathf.Clamp01(this.progresso / this.progressoMassimo);
		// For example, with progressoMassimo 10 and progresso 5 the stroke's base lies halfway
		// between the two progress markers, and the blade offset is added on top.
		this.posizioneWanted = Vector3.Lerp(this.posizioneSegaMinimaProgresso_0.position, this.posizioneSegaMinimaProgresso_1.position, this.progressoNormalizzato) + this.posizioneSega;
		// Eases the saw toward the target instead of snapping, so fast finger moves look smooth.
		this.sega.position = Vector3.Lerp(this.sega.position, this.posizioneWanted, this.velocitaLerpSega * Time.deltaTime);
		// Sawdust for every further deltaProgresso of the cut.
		if (Mathf.Abs(this.progresso - this.oldProgresso) >= this.deltaProgresso)
		{
			this.oldProgresso = this.progresso;
			this.particelleSegatura.position = this.posizioneParticelle.position;
			this.particelleSegatura.GetComponent<ParticleSystem>().Emit(1);
		}
		if (this.progresso >= this.progressoMassimo)
		{
			// The cut slice drops off the log, a new one takes its place and the count goes up.
			this.tagli++;
			this.scrittaPunteggio.text = this.tagli.ToString();
			// Turning kinematic off hands the slice to physics, and reparenting with
			// worldPositionStays true keeps it where it hangs.
			this.trancioAttuale.myRigidbody.isKinematic = false;
			this.trancioAttuale.transform.SetParent(this.containerTranci, true);
			// The new slice appears at posizionePrimoTrancio with the uncut log's rotation, under
			// containerMovibileTranci, and becomes the one OnKeep cuts.
			this.trancioAttuale = Object.Instantiate(this.trancioPrefab, this.posizionePrimoTrancio.position, this.rotazioneTroncoNormale.rotation, this.containerMovibileTranci).GetComponent<TrancioTronco>();
			this.listaTranci.Add(this.trancioAttuale);
			// Progress restarts at 0, but posizioneSega and oldProgresso keep their values, so the
			// blade stays where it was along the stroke.
			this.TrancioTagliato();
		}
	}

	public void OnPress(Tocco tocco)
	{
		// A value of -1 makes the first OnKeep emit sawdust at once, because progresso never drops
		// below 0 here and so the gap is at least 1.
		this.oldProgresso = -1f;
		this.deltaProgresso = 0.05f;
	}

	public void OnRelease(Tocco tocco)
	{
		this.deltaProgresso = 0.05f;
	}

	private void OnDrawGizmosSelected()
	{
	}

	public GameObject trancioPrefab;

	public List<TrancioTronco> listaTranci;

	public TrancioTronco trancioAttuale;

	private Vector3 posizioneSega;

	private Vector3 oldPosizioneSega;

	[ReadOnly]
	public float progresso;

	private bool canTap;

	private Vector3 posizioneSegaIniziale;

	private bool isCambiandoTrancio;

	private float progressoNormalizzato;

	/// <summary>
	/// Minimum growth of progress between two sawdust particles.
	/// </summary>
	private float deltaProgresso;

	private float oldProgresso;

	/// <summary>
	/// Number of slices cut so far.
	/// </summary>
	private int tagli;

	private Vector3 posizioneWanted;

	public Transform sega;

	public float velocitaSega;

	public float velocitaLerpSega;

	public float progressoMassimo;

	public Vector3 vettoreDirezioneScreenSega;

	public float larghezzaTrancio;

	public Transform posizioneSegaMinima;

	public Transform posizioneSegaMassima;

	public Transform posizioneSegaAlto;

	public Transform posizioneSegaBasso;

	public Transform posizioneParticelle;

	public Transform particelleSegatura;

	public Transform rotazioneTroncoNormale;

	public Transform rotazioneTroncoTagliato;

	public Transform posizioneSegaMinimaProgresso_0;

	public Transform posizioneSegaMinimaProgresso_1;

	public SuonoVariaConVelocita suonoSega;

	public VibrazioneVariaConVelocita vibrazioneSega;

	public Transform posizionePrimoTrancio;

	public Transform containerTranci;

	public Transform containerMovibileTranci;

	public Text scrittaPunteggio;

	public Transform pernoCamera;

	public Transform pernoCameraGiu;

	public Transform pernoCameraSu;
}
