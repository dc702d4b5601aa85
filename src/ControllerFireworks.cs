/*
 * Spawns pooled objects at tap points and feeds drag positions into pooled trails, each trail
 * bound to the touch id that started it. Start registers callbacks on both pools, and LateUpdate
 * does nothing until the trail pool has reported in and its trails have had per-item setup. Each
 * frame LateUpdate advances every trail, then trims the points of trails still bound to a touch,
 * and unbinds and fades a trail once it has no points and its touch is no longer held. OnRelease
 * unbinds a trail at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControllerFireworks : MonoBehaviour
{
	public PoolSystem poolFuochiArtificiali;

	public PoolSystem poolScie;

	public GameObject touchable;

	/// <summary>
	/// Filled on the first LateUpdate after the trail pool is ready, then reused every frame and by
	/// PrendiSciaDisponibile.
	/// </summary>
	private SciaFirework[] scie;

	/// <summary>
	/// One entry per touch that holds a trail; lookups by id return the first match.
	/// </summary>
	private List<ControllerFireworks.AssociazioniToccoScia> listaAssociazioni = new List<ControllerFireworks.AssociazioniToccoScia>();

	[SerializeField]
	[ReadOnly]
	private bool inizializzato;

	private bool scieInizializzate;

	private bool fuochiInizializzati;

	private bool hasDragged;

	private IEnumerator Start()
	{
		SceneStateMachine.includeSceneToLoad = true;
		this.poolScie.callbackInizializzazione.AddListener(this.PoolSystemScieInizializzato);
		this.poolFuochiArtificiali.callbackInizializzazione.AddListener(this.PoolSystemFuochiInizializzato);
		yield break;
	}

	public void PoolSystemScieInizializzato()
	{
		PoolSystemInitializers inizializzatori = GetComponent<PoolSystemInitializers>();
		foreach (SciaFirework sciaFirework in this.poolScie.GetArrayFromPool<SciaFirework>())
		{
			inizializzatori.InitScia(sciaFirework);
		}
		this.scieInizializzate = true;
	}

	public void PoolSystemFuochiInizializzato()
	{
		this.fuochiInizializzati = true;
	}

	private void LateUpdate()
	{
		// The trails are taken once their pool has made them.
		if (!this.scieInizializzate)
		{
			return;
		}
		if (this.scie == null)
		{
			this.scie = this.poolScie.GetArrayFromPool<SciaFirework>();
		}
		foreach (SciaFirework sciaFirework in this.scie)
		{
			sciaFirework.UpdateLoop();
		}
		// Iterates a copy because entries are removed from the list inside the loop.
		foreach (ControllerFireworks.AssociazioniToccoScia associazioniToccoScia in this.listaAssociazioni.ToArray())
		{
			for (int j = 0; j < associazioniToccoScia.scia.posizioni.Count; j++)
			{
				PositionAgeData punto = associazioniToccoScia.scia.posizioni[j];
				// A point is kept only for 0.05 s after its timestamp. For kept points the
				// subtraction inside Clamp01 is negative, so the value exceeds 1 and clamps to 1;
				// the expression would reach 0 only at 0.71 s.
				bool puntoRecente = Time.time - punto.timeStamp < 0.05f;
				punto.age = Mathf.Clamp01(1f - (Time.time - punto.timeStamp - 0.05f) / 0.66f);
				if (puntoRecente)
				{
					associazioniToccoScia.scia.posizioni[j] = punto;
				}
				else
				{
					associazioniToccoScia.scia.posizioni.RemoveAt(j);
					// Steps back so the element shifted into slot j is not skipped.
					j--;
				}
			}
			// A trail is released only when it is empty and the touch has stopped holding; while
			// held, an empty trail stays bound so later drags can refill it.
			if (associazioniToccoScia.scia.posizioni.Count <= 0 && !this.touchable.GetComponent<ControllerTouch>().StaStringendoTocco(associazioniToccoScia.idTocco))
			{
				associazioniToccoScia.scia.FadeOutEmissionOrKill();
				this.listaAssociazioni.Remove(associazioniToccoScia);
			}
		}
	}

	public void OnTap(Tocco tocco)
	{
		// Five points at 6 units in front of the camera: the touch itself, then 50 pixels left,
		// right, down and up of it; every pass overwrites the initial world position.
		for (int i = 0; i < 5; i++)
		{
			Vector3 posizione = tocco.posizioneMondo;
			if (i == 0)
			{
				posizione = Camera.main.ScreenToWorldPoint(new Vector3(tocco.posizioneSchermo.x, tocco.posizioneSchermo.y, 6f));
			}
			else if (i == 1)
			{
				posizione = Camera.main.ScreenToWorldPoint(new Vector3(tocco.posizioneSchermo.x - 50f, tocco.posizioneSchermo.y, 6f));
			}
			else if (i == 2)
			{
				posizione = Camera.main.ScreenToWorldPoint(new Vector3(tocco.posizioneSchermo.x + 50f, tocco.posizioneSchermo.y, 6f));
			}
			else if (i == 3)
			{
				posizione = Camera.main.ScreenToWorldPoint(new Vector3(tocco.posizioneSchermo.x, tocco.posizioneSchermo.y - 50f, 6f));
			}
			else if (i == 4)
			{
				posizione = Camera.main.ScreenToWorldPoint(new Vector3(tocco.posizioneSchermo.x, tocco.posizioneSchermo.y + 50f, 6f));
			}
			// The firework goes off as the pool activates it (FuocoArtificiale.OnEnable).
			FuocoArtificiale fuoco = this.poolFuochiArtificiali.Istanzia(posizione).GetComponent<FuocoArtificiale>();
			fuoco.transform.position = posizione;
		}
	}

	public void OnBeginDrag(Tocco tocco)
	{
		ControllerFireworks.AssociazioniToccoScia associazioniToccoScia = new ControllerFireworks.AssociazioniToccoScia();
		associazioniToccoScia.idTocco = tocco.idTocco;
		// With no free trail the touch gets no entry, so its later OnDrag and OnRelease calls
		// return early.
		associazioniToccoScia.scia = this.PrendiSciaDisponibile();
		if (associazioniToccoScia.scia == null)
		{
			return;
		}
		this.listaAssociazioni.Add(associazioniToccoScia);
	}

	public void OnDrag(Tocco tocco)
	{
		if (this.hasDragged == false)
		{
			this.hasDragged = true;
		}
		ControllerFireworks.AssociazioniToccoScia associazioniToccoScia = this.PrendiAssociazioneInBaseAlTocco(tocco.idTocco);
		if (associazioniToccoScia == null)
		{
			return;
		}
		// Skips points closer than 0.5 world units to the last one (0.25 is the squared distance).
		if (associazioniToccoScia.scia.posizioni.Count > 0 && (tocco.posizioneMondo - associazioniToccoScia.scia.posizioni[associazioniToccoScia.scia.posizioni.Count - 1].posizione).sqrMagnitude < 0.25f)
		{
			return;
		}
		PositionAgeData item = default(PositionAgeData);
		item.posizione = tocco.posizioneMondo;
		item.timeStamp = Time.time;
		associazioniToccoScia.scia.posizioni.Add(item);
	}

	public void OnRelease(Tocco tocco)
	{
		ControllerFireworks.AssociazioniToccoScia associazioniToccoScia = this.PrendiAssociazioneInBaseAlTocco(tocco.idTocco);
		if (associazioniToccoScia == null)
		{
			return;
		}
		// The flag makes DequeueRiempimento run once per trail, however many releases reach it.
		if (!associazioniToccoScia.scia.rilasciata)
		{
			associazioniToccoScia.scia.DequeueRiempimento();
		}
		associazioniToccoScia.scia.rilasciata = true;
		// The entry is dropped either way, so a trail that still has points is no longer trimmed
		// by LateUpdate.
		if (associazioniToccoScia.scia.posizioni.Count <= 0)
		{
			associazioniToccoScia.scia.FadeOutEmissionOrKill();
		}
		this.listaAssociazioni.Remove(associazioniToccoScia);
	}

	private SciaFirework PrendiSciaInBaseAlTocco(int id)
	{
		foreach (ControllerFireworks.AssociazioniToccoScia associazioniToccoScia in this.listaAssociazioni)
		{
			if (associazioniToccoScia.idTocco == id)
			{
				return associazioniToccoScia.scia;
			}
		}
		return null;
	}

	/// <summary>
	/// Among trails with a material for which DaColorareBianca is true, picks the one idle longest,
	/// with at least 2.5 s required. An empty trail counts as exactly 2.5 s. Because of &gt;=, ties
	/// go to the later trail: two empty trails both score 2.5 and the second wins. Returns null if
	/// none qualifies.
	/// </summary>
	private SciaFirework PrendiSciaDisponibile()
	{
		SciaFirework result = null;
		float tempoInattivoMassimo = 2.5f;
		foreach (SciaFirework sciaFirework in this.scie)
		{
			if (!(sciaFirework.material == null) && sciaFirework.DaColorareBianca())
			{
				float tempoInattivo = 2.5f;
				if (sciaFirework.posizioni.Count > 0)
				{
					tempoInattivo = Time.time - sciaFirework.posizioni[sciaFirework.posizioni.Count - 1].timeStamp;
				}
				if (tempoInattivo >= tempoInattivoMassimo)
				{
					tempoInattivoMassimo = tempoInattivo;
					result = sciaFirework;
				}
			}
		}
		return result;
	}

	private ControllerFireworks.AssociazioniToccoScia PrendiAssociazioneInBaseAlTocco(int id)
	{
		foreach (ControllerFireworks.AssociazioniToccoScia associazioniToccoScia in this.listaAssociazioni)
		{
			if (associazioniToccoScia.idTocco == id)
			{
				return associazioniToccoScia;
			}
		}
		return null;
	}

	/// <summary>
	/// Binds a touch id to the trail that touch is drawing.
	/// </summary>
	public class AssociazioniToccoScia
	{
		public int idTocco;

		public SciaFirework scia;
	}
}
