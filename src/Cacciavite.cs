/*
 * Drives a screwdriver that screws and unscrews the Vite objects in viti. Touch callbacks record
 * which button is held and slide the tip along its up axis. LateUpdate then runs ControllaViti,
 * which engages the screw under the tip, spins the tip and calls Avvita or Svita on that screw.
 * viteAttuale, cacciaviteInMano and the isAvvitando/wasAvvitando pair are shared across these
 * steps: InnestaInVite parents the tip to a screw, while EsciDaIncavoVite and LasciaCacciavite
 * release it. While no screw is engaged, Update places a shadow over the screw below the tip, and
 * the next-layout button cycles through schemi after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using Pixelplacement;
using UnityEngine;

public class Cacciavite : MonoBehaviour
{
	private void Start()
	{
		this.schemaCorrente = 0;
		// Every contact with the next-layout button goes through CambiaSchema, so its guard
		// applies to each contact.
		this.bottoneProssimoSchema.passaInContattoConTocco += delegate(Tocco tocco)
		{
			this.CambiaSchema();
		};
		this.suoniIncavo = this.suoniIncavo.CaricaSuoni();
	}

	/// <summary>
	/// ControllaViti runs only while one of the two buttons is held; once OnReleasePulsanti clears
	/// both flags, the tip stops spinning and the screw stops moving.
	/// </summary>
	private void AggiornaViti()
	{
		if (this.isAvvitaPremuto || this.isSvitaPremuto)
		{
			this.ControllaViti();
		}
	}

	/// <summary>
	/// The shadow is hidden while the tip is engaged in a screw; otherwise it sits over the screw
	/// below the tip and is scaled by the tip's distance from that screw.
	/// </summary>
	private void Update()
	{
		if (this.cacciaviteInMano)
		{
			this.ombra.gameObject.SetActive(false);
			return;
		}
		Vite vite = this.PrendiViteSottoCacciavite();
		bool ombraVisibile = vite != null && vite.HaIncavoPerCacciavite() && vite.gameObject.activeInHierarchy;
		this.ombra.gameObject.SetActive(ombraVisibile);
		if (ombraVisibile)
		{
			// The shadow keeps its own height, so only its horizontal position follows the screw's
			// float point.
			float y = this.ombra.transform.position.y;
			float distanzaVite = Vector3.Distance(this.puntaCacciavite.position, vite.gameObject.transform.position);
			// InverseLerp clamps the distance to 0..1 within intervalloAltezzaOmbra, and Lerp maps
			// that onto intervalloScalaOmbra; e.g. with height range (0, 2), scale range (1, 0.5)
			// and distance 1, t is 0.5 and the scale is 0.75.
			float t = Mathf.InverseLerp(this.intervalloAltezzaOmbra.x, this.intervalloAltezzaOmbra.y, distanzaVite);
			float scalaOmbra = Mathf.Lerp(this.intervalloScalaOmbra.x, this.intervalloScalaOmbra.y, t);
			this.ombra.transform.localScale = Vector3.one * scalaOmbra;
			this.ombra.transform.position = vite.ottieniPuntoGalleggiamento();
			this.ombra.transform.SetPositionY(y);
		}
	}

	/// <summary>
	/// After the touches: the screw under the pressed button turns, and the screwdriver's sound
	/// plays while the tip turns.
	/// </summary>
	private void LateUpdate()
	{
		this.AggiornaViti();
		// The sound only starts or stops when isAvvitando changes, so it is not restarted every
		// frame; the OnKeep handlers set isAvvitando.
		if (this.isAvvitando != this.wasAvvitando)
		{
			if (this.isAvvitando)
			{
				this.suono.Play();
			}
			else
			{
				this.suono.Stop();
			}
			this.wasAvvitando = this.isAvvitando;
		}
	}

	/// <summary>
	/// A command touch with no screw engaged picks the screw under the tip, but only when this
	/// button is within distanzaMassimaVitePerEsserePresa of containerCamera; a command touch while
	/// engaged releases the screw instead. Any other touch only vibrates.
	/// </summary>
	public void OnPressAvvita(Tocco tocco)
	{
		if (tocco.isCommandTocco())
		{
			if (!this.cacciaviteInMano)
			{
				if (Vector3.Distance(this.pulsanteAvvita.transform.position, this.containerCamera.position) < this.distanzaMassimaVitePerEsserePresa)
				{
					this.viteAttuale = this.PrendiViteSottoCacciavite();
					this.AdattaPuntaAllaViteCorrente();
				}
				// The pressed flag is set only if a screw is under the screwdriver, so pressing
				// with none there just re-aims the tip.
				if (this.viteAttuale)
				{
					this.isCambiandoSchema = false;
					this.isAvvitaPremuto = true;
				}
			}
			else
			{
				this.EsciDaIncavoVite();
			}
		}
		this.Vibra();
	}

	/// <summary>
	/// Follows the same flow as OnPressAvvita, measured from the unscrew button and setting
	/// isSvitaPremuto.
	/// </summary>
	public void OnPressSvita(Tocco tocco)
	{
		if (tocco.isCommandTocco())
		{
			if (!this.cacciaviteInMano)
			{
				if (Vector3.Distance(this.pulsanteSvita.transform.position, this.containerCamera.position) < this.distanzaMassimaVitePerEsserePresa)
				{
					this.viteAttuale = this.PrendiViteSottoCacciavite();
					this.AdattaPuntaAllaViteCorrente();
				}
				if (this.viteAttuale)
				{
					this.isCambiandoSchema = false;
					this.isSvitaPremuto = true;
				}
			}
			else
			{
				this.EsciDaIncavoVite();
			}
		}
		this.Vibra();
	}

	/// <summary>
	/// Clears both pressed flags for any touch, which stops AggiornaViti from calling
	/// ControllaViti.
	/// </summary>
	public void OnReleasePulsanti(Tocco tocco)
	{
		this.isAvvitaPremuto = false;
		this.isSvitaPremuto = false;
	}

	/// <summary>
	/// While the screw button is held, each call moves the tip velocitaAvvitamento units against
	/// its up axis until the current screw reports eAvvitata; e.g. 0.01 with up (0, 1, 0) lowers it
	/// by 0.01. With no current screw, viteAvvitata is false and the tip still moves.
	/// </summary>
	public void OnKeepAvvita(Tocco tocco)
	{
		bool viteAvvitata = this.viteAttuale && this.viteAttuale.eAvvitata();
		if (this.isAvvitaPremuto && !viteAvvitata)
		{
			Vector3 position = this.puntaCacciavite.position + this.puntaCacciavite.transform.up.normalized * this.velocitaAvvitamento * -1f;
			this.puntaCacciavite.position = position;
			this.isAvvitando = true;
			return;
		}
		// Every other case marks the tip as still, and LateUpdate turns that into stopping the
		// sound.
		this.isAvvitando = false;
	}

	/// <summary>
	/// Moves the tip velocitaAvvitamento along its up axis, the opposite way to OnKeepAvvita.
	/// </summary>
	public void OnKeepSvita(Tocco tocco)
	{
		bool viteAvvitata = this.viteAttuale && this.viteAttuale.eAvvitata();
		// While the current screw reports eAvvitata, every call raises svitatoObiettivoSpeciale
		// and the tip does not move.
		if (viteAvvitata)
		{
			EventController.svitatoObiettivoSpeciale();
		}
		if (this.isSvitaPremuto && !viteAvvitata)
		{
			Vector3 nuovaPosizione = this.puntaCacciavite.position + this.puntaCacciavite.transform.up.normalized * this.velocitaAvvitamento;
			Vector3 a = nuovaPosizione - this.posizioneInizialeCacciavite;
			// A negative dot product of the offset from posizioneInizialeCacciavite with the up
			// axis means the new point lies behind the start along that axis, so the tip stays put
			// and isAvvitando becomes false.
			if (Vector3.Dot(a, this.puntaCacciavite.transform.up) >= 0f)
			{
				this.puntaCacciavite.position = nuovaPosizione;
				this.isAvvitando = true;
				return;
			}
		}
		this.isAvvitando = false;
	}

	/// <summary>
	/// Vibrates heavily only while a screw is engaged. The next-layout button fades for 0.1 to its
	/// highlight colour when the tip is also turning, and to its normal colour otherwise; without a
	/// ColorFade, that colour is set directly on its material.
	/// </summary>
	public void Vibra()
	{
		if (this.cacciaviteInMano)
		{
			VibrationManager.instance.VibraHeavy();
		}
		ColorFade colorFade = this.bottoneProssimoSchema.GetComponent<ColorFade>();
		Color startColor = (this.cacciaviteInMano && this.isAvvitando) ? this.bottoneProssimoSchema.coloreHighlight : this.bottoneProssimoSchema.coloreNormale;
		if (colorFade)
		{
			colorFade.Animate(0.1f, startColor);
			return;
		}
		this.bottoneProssimoSchema.GetComponent<Renderer>().material.color = startColor;
	}

	/// <summary>
	/// Touching the screwdriver itself drops any screw and resets the tip.
	/// </summary>
	public void OnPressCacciavite(Tocco tocco)
	{
		this.LasciaCacciavite();
		this.Vibra();
	}

	/// <summary>
	/// Command touches are ignored. For the rest, the tip snaps to the current screw or, with none,
	/// to the point from PosizioneRaycast.
	/// </summary>
	public void OnReleaseCacciavite(Tocco tocco)
	{
		if (tocco.isCommandTocco())
		{
			return;
		}
		if (tocco.hit.collider)
		{
			this.PrendiViteSottoCacciavite();
		}
		this.AdattaPuntaAllaViteCorrente();
		this.Vibra();
	}

	/// <summary>
	/// Drags the tip from posizioneCacciaviteIniziale by the touch's movement since its Press
	/// event, with both points taken in this object's local space.
	/// </summary>
	public void OnKeepTouchable(Tocco tocco)
	{
		Vector3 posizioneTocco = base.transform.InverseTransformPoint(tocco.hit.point);
		Vector3 localScale = this.posizionePartenzaRaycast.transform.localScale;
		float d = 1.8f;
		float d2 = 1f;
		if (tocco.tipoTocco == Tocco.TipoTocco.Press)
		{
			this.posizionePrimaDelTocco = posizioneTocco;
		}
		Vector3 spostamento = this.posizionePrimaDelTocco - posizioneTocco;
		// The local x and y of the difference become the right and up components, scaled by 1.8
		// and by posizionePartenzaRaycast's local x and z scale; e.g. a difference of (0.1, 0.2)
		// with unit scale puts the tip 0.18 along right and 0.36 along up from the start point.
		Vector3 a = new Vector3(spostamento.x, 0f, spostamento.y) * d * d2;
		Transform partenza = this.posizioneCacciaviteIniziale.transform;
		Vector3 position = partenza.position;
		Vector3 asseSu = partenza.up.normalized;
		Vector3 asseDestro = partenza.right.normalized;
		position += asseDestro * a.x * localScale.x + asseSu * a.z * localScale.z;
		this.puntaCacciavite.position = position;
		// The tip container's z is 0.08 while areaCacciavite is pressed and 0.16 otherwise.
		this.puntaCacciaviteContainer.transform.changeZ(this.areaCacciavite.isPremuto ? 0.08f : 0.16f);
	}

	/// <summary>
	/// Calls attiva(false) on screws that report eAvvitata and attiva(true) on the rest before the
	/// lookup, then attiva(true) on every screw afterwards.
	/// </summary>
	public Vector3 PosizioneRaycast()
	{
		foreach (Vite vite in this.viti)
		{
			vite.attiva(!vite.eAvvitata());
		}
		Vector3 position = this.puntaCacciavite.transform.position;
		Vector3 direction = -base.transform.up;
		// The returned point comes from the screw under the tip, not from the raycast hit; with no
		// screw there the tip stays where it is.
		Vite viteSotto = this.PrendiViteSottoPosizione(position);
		Vector3 result = viteSotto ? viteSotto.ottieniPuntoGalleggiamento() : position;
		RaycastHit raycastHit;
		Physics.Raycast(position, direction, out raycastHit, 999f, this.layerMaskRaycast);
		foreach (Vite vite in this.viti)
		{
			vite.attiva(true);
		}
		return result;
	}

	/// <summary>
	/// Searches from posizionePuntaCacciavite, the anchor EsciDaIncavoVite puts the tip back on,
	/// not from the tip itself.
	/// </summary>
	public Vite PrendiViteSottoCacciavite()
	{
		return this.PrendiViteSottoPosizione(this.posizionePuntaCacciavite.position);
	}

	/// <summary>
	/// Returns null when viti is empty or no screw matches; entries whose gameObject compares equal
	/// to null are skipped.
	/// </summary>
	public Vite PrendiViteSottoPosizione(Vector3 posizione)
	{
		Vite viteTrovata = null;
		Vite[] tutteLeViti = this.viti;
		for (int i = 0; i < tutteLeViti.Length; i++)
		{
			Vite vite = tutteLeViti[i];
			// Returns the first matching screw in array order, so overlapping screws resolve to
			// the lower index. A screw is found however far in it is, so the one being turned
			// stays the current one.
			if (!(vite.gameObject == null) && vite.HaIncavoPerCacciavite() && vite.ContieneXeZ(posizione))
			{
				viteTrovata = vite;
				break;
			}
		}
		return viteTrovata;
	}

	/// <summary>
	/// Does nothing without a current screw. Otherwise it detaches the tip, resets its rotation to
	/// rotazioneCacciaviteDefault's and puts it back at posizionePuntaCacciavite's origin; unlike
	/// LasciaCacciavite, it leaves the screw where it is.
	/// </summary>
	public void EsciDaIncavoVite()
	{
		if (this.viteAttuale)
		{
			this.viteAttuale.staccaDaCacciavite(this);
			this.viteAttuale = null;
			this.cacciaviteInMano = false;
			this.rotazioneCacciaviteDefault.gameObject.SetActive(false);
			this.puntaCacciavite.transform.eulerAngles = this.rotazioneCacciaviteDefault.transform.eulerAngles;
			this.puntaCacciavite.transform.SetParent(this.posizionePuntaCacciavite, true);
			this.puntaCacciavite.transform.localPosition = Vector3.zero;
		}
	}

	public void LasciaCacciavite()
	{
		if (this.viteAttuale)
		{
			this.viteAttuale.staccaDaCacciavite(this);
			// With a screw held, the screw goes back to its starting place; otherwise the tip
			// container is moved to the rest point and takes the tip's rotation. Either way the tip
			// is let go, back in its container.
			this.viteAttuale.ritornaAllaPosizioneOriginale(null, false);
			this.viteAttuale = null;
		}
		else
		{
			this.puntaCacciaviteContainer.transform.ChangePosition(this.posizionePuntaCacciavite.position, false);
			this.puntaCacciaviteContainer.transform.eulerAngles = this.puntaCacciavite.transform.eulerAngles;
		}
		this.cacciaviteInMano = false;
		this.puntaCacciavite.transform.SetParent(this.puntaCacciaviteContainer.transform, true);
		this.puntaCacciavite.transform.localPosition = Vector3.zero;
		this.rotazioneCacciaviteDefault.gameObject.SetActive(false);
		this.puntaCacciavite.transform.eulerAngles = this.rotazioneCacciaviteDefault.transform.eulerAngles;
	}

	/// <summary>
	/// Its early return means nothing happens until a press has set viteAttuale. If nothing is
	/// under the tip, the screw is released. If a different screw is there, the tip switches to it,
	/// and a screw that reports eLaSoluzione is first switched off. Then the tip spins and the
	/// screw is moved.
	/// </summary>
	public void ControllaViti()
	{
		if (!this.viteAttuale)
		{
			return;
		}
		Vite vite = this.PrendiViteSottoCacciavite();
		if (!vite)
		{
			this.EsciDaIncavoVite();
			return;
		}
		if (!(this.viteAttuale == vite))
		{
			this.EsciDaIncavoVite();
			this.viteAttuale = vite;
			if (this.viteAttuale.eLaSoluzione())
			{
				this.viteAttuale.attiva(false);
			}
			this.InnestaInVite(vite);
		}
		// The spin is one turn per second, signed by the side of the tip
		// rotazioneCacciaviteDefault sits on locally and by the screw's facing, and zero while the
		// tip is not moving; Mathf.Sign gives 1 for 0. E.g. a marker at local x -0.2 on a
		// right-facing screw gives -360 degrees per second.
		float velocitaRotazione = 360f * Mathf.Sign(this.rotazioneCacciaviteDefault.transform.localPosition.x);
		velocitaRotazione *= this.viteAttuale.FacciaSvitataVersoDestra() ? 1f : -1f;
		velocitaRotazione = this.isAvvitando ? velocitaRotazione : 0f;
		this.puntaCacciavite.transform.RotateAround(this.puntaCacciavite.position, Vector3.up, velocitaRotazione * Time.deltaTime);
		this.viteAttuale.aggiornaPosizione();
		// Unscrewing wins when both buttons are held.
		if (this.isSvitaPremuto)
		{
			this.viteAttuale.Svita();
			return;
		}
		if (this.isAvvitaPremuto)
		{
			this.viteAttuale.Avvita();
		}
	}

	public void InnestaInVite(Vite vite)
	{
		// A screw already all the way in (eAvvitata) is left alone.
		if (vite.eAvvitata())
		{
			return;
		}
		// Parenting the tip to the screw makes the tip follow the screw's own motion.
		this.cacciaviteInMano = true;
		this.rotazioneCacciaviteDefault.gameObject.SetActive(true);
		this.puntaCacciavite.transform.eulerAngles = this.rotazioneCacciaviteDefault.transform.eulerAngles;
		this.puntaCacciavite.transform.position = vite.transform.position;
		this.puntaCacciavite.transform.SetParent(vite.transform, true);
		// This step reads viteAttuale and overrides position and rotation with the screw's, so
		// viteAttuale must already be this screw, as ControllaViti ensures before calling.
		this.AdattaPuntaAllaViteCorrente();
		this.viteAttuale.prendiInMano(this, this.puntaCacciavite.transform.position);
	}

	/// <summary>
	/// With no current screw, the tip moves to PosizioneRaycast's point and keeps its rotation;
	/// otherwise it takes the screw's position and the rotation from ottieniRotazioneQuaternion.
	/// </summary>
	public void AdattaPuntaAllaViteCorrente()
	{
		if (this.viteAttuale == null)
		{
			Vector3 position = this.PosizioneRaycast();
			this.puntaCacciavite.transform.position = position;
			return;
		}
		this.puntaCacciavite.transform.position = this.viteAttuale.transform.position;
		this.puntaCacciavite.transform.rotation = this.viteAttuale.ottieniRotazioneQuaternion();
	}

	/// <summary>
	/// Each call that passes the guard starts its own coroutine, even while an earlier one is still
	/// waiting.
	/// </summary>
	public void CambiaSchema()
	{
		if (SchemiButton.cambiaSchemaAttivo)
		{
			SchemiButton.showRequestCambioSchema();
			base.StartCoroutine(this.CambiaSchemaCoroutine());
		}
	}

	private IEnumerator CambiaSchemaCoroutine()
	{
		this.isCambiandoSchema = true;
		// The tip leaves the current screw before that screw is forgotten.
		this.EsciDaIncavoVite();
		this.viteAttuale = null;
		SchemiButton.aggiornaStatoBottone();
		// The index wraps past the last layout, e.g. 0, 1, 2, 0 with three layouts. It changes
		// before the 0.8 s wait, which ignores Time.timeScale, so ImpostaSchema then applies the
		// new layout.
		this.schemaCorrente = (this.schemaCorrente + 1) % this.schemi.Length;
		yield return new WaitForSecondsRealtime(0.8f);
		this.ImpostaSchema();
		yield break;
	}

	private void ImpostaSchema()
	{
		// schemaViti is read only for the length of its listaViti.
		SchemaViti schemaViti = this.schemi[this.schemaCorrente];
		for (int i = 0; i < this.viti.Length; i++)
		{
			// Every screw is reset and detached, each index 0.1 s after the previous one.
			this.viti[i].svitaEriassembla();
			base.StartCoroutine(this.viti[i].staccaVite(0.1f * i));
		}
		for (int j = 0; j < schemaViti.listaViti.Length; j++)
		{
			// Only the first schemaViti.listaViti.Length screws are restarted, 1.05 s apart; the layout
			// must not have more entries than viti.
			this.viti[j].IniziaStripStach(j * 1.05f);
		}
	}

	public float tempoRitorno;

	public AnimationCurve curvaRitorno;

	public float velocitaLerpMovimento;

	public float modificatoreMovimento;

	public LayerMask layerMaskRaycast;

	/// <summary>
	/// This is the distance the tip moves per OnKeep call, in either direction.
	/// </summary>
	public float velocitaAvvitamento;

	public float modificatoreAvvitamento;

	/// <summary>
	/// A press picks a new screw only when its button is closer than this to containerCamera.
	/// </summary>
	public float distanzaMassimaVitePerEsserePresa;

	/// <summary>
	/// These are the shadow scales at the two ends of intervalloAltezzaOmbra.
	/// </summary>
	public Vector2 intervalloScalaOmbra;

	/// <summary>
	/// These are the tip-to-screw distances mapped to 0 and 1 for the shadow scale.
	/// </summary>
	public Vector2 intervalloAltezzaOmbra;

	public AudioClip[] suoniIncavo;

	public Transform posizioneCacciaviteIniziale;

	public GameObject pulsanteAvvita;

	public GameObject pulsanteSvita;

	public Box areaCacciavite;

	public Transform posizionePartenzaRaycast;

	public Transform puntaCacciavite;

	public Transform puntaCacciaviteContainer;

	public AudioSource suono;

	/// <summary>
	/// This sets the tip's engaged rotation, and the sign of its local x sets the spin direction;
	/// it is shown only while a screw is engaged.
	/// </summary>
	public Transform rotazioneCacciaviteDefault;

	public Transizione bottoneProssimoSchema;

	public Transform ombra;

	public Transform containerCamera;

	public SchemaViti[] schemi;

	public Transform posizionePuntaCacciavite;

	/// <summary>
	/// Screws are searched in this order by PrendiViteSottoPosizione and restarted by index in
	/// ImpostaSchema.
	/// </summary>
	public Vite[] viti;

	/// <summary>
	/// This is the screw the tip is aimed at or engaged in, or null.
	/// </summary>
	private Vite viteAttuale;

	/// <summary>
	/// True when the latest OnKeep call moved the tip.
	/// </summary>
	private bool isAvvitando;

	/// <summary>
	/// Holds the isAvvitando value LateUpdate last acted on.
	/// </summary>
	private bool wasAvvitando;

	private bool isAvvitaPremuto;

	private bool isSvitaPremuto;

	private Vector3 posizioneInizialeCacciavite;

	private bool isCambiandoSchema;

	private int schemaCorrente;

	[SerializeField]
	[ButtonInspector]
	[EnableInPlayMode]
	private bool inspector_bottone_44;

	[ReadOnly]
	public bool cacciaviteInMano;

	/// <summary>
	/// The local touch point captured on Press, used as the origin of OnKeepTouchable's drag.
	/// </summary>
	private Vector3 posizionePrimaDelTocco;
}
