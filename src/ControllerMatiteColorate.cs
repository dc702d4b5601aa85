using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControllerMatiteColorate : MonoBehaviour
{
	/// <summary>
	/// Serializable so that listaSchemi can be edited in the Inspector.
	/// </summary>
	[Serializable]
	public class Schema
	{
		public Color coloreScatola;

		public Color[] listaColori;

		[SerializeField]
		[ButtonInspector]
		private bool inspector_bottone_64;

		private void Lerpa()
		{
		}
	}

	[Header("SETTAGGI")]
	[ReadOnly]
	public bool canTap;

	public float raggioMatita;

	public float coordinataMatitaSollevata;

	public float velocitaMovimentoMatite;

	public float velocitaMovimentoTelecamera;

	public AnimationCurve curvaAnimazioneMovimentoTelecamera;

	public float velocitaLerpMatite;

	public AudioClip suonoMischia;

	public AudioClip[] suoniMatitaLasciata;

	public AudioClip suonoVittoria;

	[ReadOnly]
	public MatitaColorata matitaPresa;

	[ReadOnly]
	public IncavoMatitaColorata incavoPreso;

	public Box areaTocco;

	[Header("SCATOLA")]
	public GameObject coperchioBox;

	public Transform rotazioneBoxChiuso;

	public Transform rotazioneBoxAperto;

	public float tempoAperturaBox;

	public AnimationCurve curvaAnimazioneAperturaBox;

	public float tempoChiusuraBox;

	public AnimationCurve curvaAnimazioneChiusuraBox;

	/// <summary>
	/// The opening and closing flags are shown read-only in the Inspector because they hold runtime
	/// state rather than settings.
	/// </summary>
	[ReadOnly]
	public bool isAprendoBox;

	[ReadOnly]
	public bool isChiudendoBox;

	[Header("PARTICELLE VITTORIA")]
	public ParticleSystem particelleVittoria;

	public Material materialeScatola;

	public GameObject box;

	public Transform posizioneCameraAlto;

	public Transform pernoCamera;

	/// <summary>
	/// The bool fields marked ButtonInspector appear as buttons in the Inspector; the ones marked
	/// EnableInPlayMode are enabled only in Play Mode.
	/// </summary>
	[SerializeField]
	[EnableInPlayMode]
	[ButtonInspector]
	private bool inspector_bottone_45;

	/// <summary>
	/// Selects which entry of listaSchemi the Inspector button applies in the editor.
	/// </summary>
	public int schemaDaApplicareEditor;

	public List<Schema> listaSchemi;

	public MatitaColorata[] listaMatiteColorate;

	public IncavoMatitaColorata[] listaIncavi;

	[SerializeField]
	[ButtonInspector]
	[EnableInPlayMode]
	private bool inspector_bottone_28;

	[SerializeField]
	[ButtonInspector]
	[EnableInPlayMode]
	private bool inspector_bottone_281;

	[SerializeField]
	[EnableInPlayMode]
	[ButtonInspector]
	private bool inspector_bottone_44;

	private Vector3 posizioneTelecameraIniziale;

	private bool isCambiandoScatola;

	private float coordinataBoxIniziale;

	private RandomizerNonRipete randomizzatoreSchemi;

	private void ApplicaSchemaInspector()
	{
	}

	/// <summary>
	/// Unity runs a Start that returns IEnumerator as a coroutine, so it can span several frames.
	/// The box gets a scheme at random, opens and its pencils are shuffled.
	/// </summary>
	private System.Collections.IEnumerator Start()
	{
		randomizzatoreSchemi = new RandomizerNonRipete(listaSchemi.Count);
		ApplicaSchema(listaSchemi[randomizzatoreSchemi.Prossimo()]);
		yield return ApriBoxCoroutine();
		yield return MischiaMultiplo();
		canTap = true;
	}

	/// <summary>
	/// Shuffles again while the pencils come out in order, so there is always a box to sort.
	/// </summary>
	private System.Collections.IEnumerator MischiaMultiplo()
	{
		do
			yield return Mischia();
		while (listaIncavi.Length > 1 && ControllaSeCompletato());
	}

	/// <summary>
	/// Every slot swaps its pencil with one at random, with suonoMischia; done once all have glided in.
	/// </summary>
	private System.Collections.IEnumerator Mischia()
	{
		AudioManager.Instance.Play(suonoMischia);
		for (int i = listaIncavi.Length - 1; i > 0; i--)
			SpostaMatita(i, UnityEngine.Random.Range(0, i + 1));
		yield return new WaitUntil(() => Array.TrueForAll(listaIncavi, incavo => incavo.IsMatitaInIncavo()));
	}

	/// <summary>
	/// The box closes, takes another scheme, opens and is shuffled.
	/// </summary>
	public void CambiaScatola()
	{
		if (!isCambiandoScatola)
			StartCoroutine(CambiaScatolaCoroutine());
	}

	private System.Collections.IEnumerator CambiaScatolaCoroutine()
	{
		isCambiandoScatola = true;
		canTap = false;
		yield return ChiudiBoxCoroutine();
		ApplicaSchema(listaSchemi[randomizzatoreSchemi.Prossimo()]);
		yield return ApriBoxCoroutine();
		yield return MischiaMultiplo();
		canTap = true;
		isCambiandoScatola = false;
	}

	public void ApriBox()
	{
		StartCoroutine(ApriBoxCoroutine());
	}

	/// <summary>
	/// The lid turns from closed to open in tempoAperturaBox, along its curve.
	/// </summary>
	private System.Collections.IEnumerator ApriBoxCoroutine()
	{
		isAprendoBox = true;
		for (float t = 0f; t < 1f; t += Time.deltaTime / tempoAperturaBox)
		{
			coperchioBox.transform.rotation = Quaternion.LerpUnclamped(rotazioneBoxChiuso.rotation, rotazioneBoxAperto.rotation, curvaAnimazioneAperturaBox.Evaluate(t));
			yield return null;
		}
		coperchioBox.transform.rotation = rotazioneBoxAperto.rotation;
		isAprendoBox = false;
	}

	public void ChiudiBox()
	{
		StartCoroutine(ChiudiBoxCoroutine());
	}

	/// <summary>
	/// The lid turns from open to closed in tempoChiusuraBox, along its curve.
	/// </summary>
	private System.Collections.IEnumerator ChiudiBoxCoroutine()
	{
		isChiudendoBox = true;
		for (float t = 0f; t < 1f; t += Time.deltaTime / tempoChiusuraBox)
		{
			coperchioBox.transform.rotation = Quaternion.LerpUnclamped(rotazioneBoxAperto.rotation, rotazioneBoxChiuso.rotation, curvaAnimazioneChiusuraBox.Evaluate(t));
			yield return null;
		}
		coperchioBox.transform.rotation = rotazioneBoxChiuso.rotation;
		isChiudendoBox = false;
	}

	/// <summary>
	/// The box takes the scheme's colour and each pencil the colour of its place in the sorted row.
	/// </summary>
	public void ApplicaSchema(Schema schema)
	{
		materialeScatola.color = schema.coloreScatola;
		foreach (var matita in listaMatiteColorate)
			matita.Colora(schema.listaColori[matita.numeroMatita]);
	}

	public bool IsManoLibera()
	{
		return matitaPresa == null;
	}

	public bool IsMatitaPresa()
	{
		return matitaPresa != null;
	}

	public void PrendiMatitaColorata(MatitaColorata matita)
	{
		matitaPresa = matita;
		incavoPreso = matita.incavoDiAppartenenza;
		matita.PrendiMatita();
	}

	/// <summary>
	/// Every pencil resting in its slot glides back into it; the one in the hand is left to the touch.
	/// </summary>
	private void Update()
	{
		foreach (var incavo in listaIncavi)
		{
			if (!incavo.isMuovendo && incavo.matitaDiAppartenenza != null)
				incavo.MuoviMatita(Vector3.Lerp(incavo.matitaDiAppartenenza.transform.position, incavo.transform.position, velocitaLerpMatite * Time.deltaTime));
		}
	}

	/// <summary>
	/// OnPress, OnKeep and OnRelease take the same Tocco type, one per phase of a touch.
	/// </summary>
	public void OnPress(Tocco tocco)
	{
		if (!IsManoLibera())
			return;
		MatitaColorata matita = PrendiMatita(tocco.posizioneMondo);
		if (matita != null)
			PrendiMatitaColorata(matita);
	}

	public void OnKeep(Tocco tocco)
	{
		// The pencil in the hand follows the finger, lifted to coordinataMatitaSollevata.
		if (IsMatitaPresa())
			matitaPresa.SetPosizione(new Vector3(tocco.posizioneMondo.x, coordinataMatitaSollevata, tocco.posizioneMondo.z));
	}

	public void OnRelease(Tocco tocco)
	{
		if (!IsMatitaPresa())
			return;
		// Dropped over another slot the two pencils swap places; anywhere else it goes back to its own.
		IncavoMatitaColorata incavo = PrendiIncavo(tocco.posizioneMondo);
		if (incavo != null && incavo != incavoPreso)
			SpostaMatita(incavoPreso.posizioneIncavo, incavo.posizioneIncavo);
		else
			matitaPresa.LasciaMatita();
		matitaPresa = null;
		incavoPreso = null;
		AudioManager.Instance.Play(suoniMatitaLasciata);

		if (ControllaSeCompletato())
		{
			particelleVittoria.Play();
			AudioManager.Instance.Play(suonoVittoria);
		}
	}

	/// <summary>
	/// Complete when every slot holds the pencil whose number is the slot's position.
	/// </summary>
	private bool ControllaSeCompletato()
	{
		foreach (var incavo in listaIncavi)
		{
			if (incavo.matitaDiAppartenenza == null || incavo.matitaDiAppartenenza.numeroMatita != incavo.posizioneIncavo)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Both arguments are slot indices, the starting slot and the destination slot.
	/// </summary>
	public void SpostaMatita(int incavoDiPartenza, int incavoArrivo)
	{
		IncavoMatitaColorata partenza = listaIncavi[incavoDiPartenza];
		IncavoMatitaColorata arrivo = listaIncavi[incavoArrivo];
		MatitaColorata matitaPartenza = partenza.matitaDiAppartenenza;
		MatitaColorata matitaArrivo = arrivo.matitaDiAppartenenza;
		partenza.InserisciMatita(matitaArrivo);
		arrivo.InserisciMatita(matitaPartenza);
	}

	/// <summary>
	/// The optional pencil to exclude defaults to null when the caller leaves it out, so by default
	/// no pencil is skipped.
	/// </summary>
	private MatitaColorata PrendiMatita(Vector3 posizioneTocco, [Optional] MatitaColorata matitaDaEscludere)
	{
		// The nearest pencil within raggioMatita, measured on the box's plane (x and z).
		MatitaColorata vicina = null;
		float distanzaMinima = raggioMatita;
		foreach (var matita in listaMatiteColorate)
		{
			float distanza = Vector2.Distance(new Vector2(matita.transform.position.x, matita.transform.position.z), new Vector2(posizioneTocco.x, posizioneTocco.z));
			if (matita != matitaDaEscludere && distanza < distanzaMinima)
			{
				vicina = matita;
				distanzaMinima = distanza;
			}
		}
		return vicina;
	}

	private IncavoMatitaColorata PrendiIncavo(Vector3 posizioneTocco)
	{
		IncavoMatitaColorata vicino = null;
		float distanzaMinima = raggioMatita;
		foreach (var incavo in listaIncavi)
		{
			float distanza = Vector2.Distance(new Vector2(incavo.transform.position.x, incavo.transform.position.z), new Vector2(posizioneTocco.x, posizioneTocco.z));
			if (distanza < distanzaMinima)
			{
				vicino = incavo;
				distanzaMinima = distanza;
			}
		}
		return vicino;
	}
}
