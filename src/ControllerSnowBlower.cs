/*
 * Runs a snow-painting minigame in Unity. Each frame it moves and spins the blower model and
 * redraws the area through a CameraDrawTexture. Every few seconds it samples how much of the area
 * is covered and slows the blower as coverage nears the target. When coverage stays above a
 * threshold, InnevaCoroutine grows the drawing's current percentage while shrinking the brush, and
 * GeneraNeve rebuilds the snow sprites. Touch handlers share the premuto flag, and a held touch on
 * the button ends the game, sometimes after a popup.
 */
using System;
using System.Collections;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class ControllerSnowBlower : MonoBehaviour
{
	[Header("FLUSSO NEVE caduta neve generata")]
	public int stratiNeve;

	public float altezzaNeve;

	public float velocitaSnowBlowerMassimo;

	public float velocitaSnowBlowerRallentato;

	public float velocitaRotazioneSnowBlower;

	/// <summary>
	/// Seconds between coverage samples in Update; coverage is measured only after the timer
	/// exceeds this value.
	/// </summary>
	public float sogliaCalcoloPercentuale;

	/// <summary>
	/// Coverage on the 0–100 scale of percentuale; above it, Update starts InnevaCoroutine after a
	/// 0.25 s debounce.
	/// </summary>
	public float sogliaNevePresa;

	public Box area;

	[Header("DEBUG area completamento")]
	[ReadOnly]
	public float percentuale;

	[ReadOnly]
	public float velocitaSnowBlower;

	[Header("Riferimenti")]
	public CameraDrawTexture scriptDisegno;

	public Material materialeNeve;

	public ParticleSystem particelleNeve;

	public Transform posizioneSnowBlower;

	public Material materialeOmbraNeve;

	public Transform containerNeve;

	public GameObject stratoNeve;

	public Texture splatmapDefault;

	public Transform snowBlower;

	public GameObject pennello;

	public GameObject zollaIniziale;

	public ParticleSystem particelleSbuffo;

	public AudioClip[] suoniNeve;

	public AudioSource suonoMotore;

	public GameObject contorno;

	public Transizione bottoneInneva;

	public AudioClip suonoNeveCade;

	public Transform areaTotale_VerticeAltoSinistra;

	public Transform areaTotale_VerticeBassoDestra;

	public Transform areaParziale_VerticeAltoSinistra;

	public Transform areaParziale_VerticeBassoDestra;

	private bool canTap;

	/// <summary>
	/// Set by OnPress and cleared by OnRelease; OnKeep acts on a hit only while it is true.
	/// </summary>
	private bool premuto;

	private float timerCalcoloPercentuale;

	private float oldPercentuale;

	/// <summary>
	/// Grows only while coverage is above sogliaNevePresa and no snowing is running; reset by
	/// Inizializza and each time Inneva fires.
	/// </summary>
	private float timerNevePresa;

	/// <summary>
	/// True for the whole of InnevaCoroutine, which keeps Update from starting another run.
	/// </summary>
	private bool isInnevando;

	[ReadOnly]
	[SerializeField]
	private float sogliaAreaCompletata;

	[ButtonInspector]
	[SerializeField]
	private bool inspector_bottone_19;

	[ButtonInspector]
	[EnableInPlayMode]
	[SerializeField]
	private bool inspector_bottone_50;

	private IEnumerator Start()
	{
		// The button is shown unless the area is both uguale and resettata.
		if (!this.area.uguale || !this.area.resettata)
		{
			this.Inizializza(Dependencies.impostazioni.RenderTextureDefault);
			// Example: tempoImpiegato 10, percentualeArea 50, width 100 and height 200 give 10 ×
			// 0.5 × 0.25 = 1.25.
			float time = Dependencies.configSnowblowers.snowblower[this.stratiNeve].tempoImpiegato * ((float)Dependencies.configSnowblowers.snowblower[this.stratiNeve].percentualeArea / this.area.width) * ((float)Dependencies.configSnowblowers.snowblower[this.stratiNeve].percentualeArea / this.area.height);
			// In the tutorial with sogliaAreaCompletata 60, the height becomes altezza × 0.6;
			// otherwise the full altezza is used.
			float altezzaInnevamento = Dependencies.configSnowblowers.snowblower[this.stratiNeve].altezza * ((Dependencies.mostraTutorial ? this.sogliaAreaCompletata : 100f) / 100f);
			this.bottoneInneva.ChangeValues(altezzaInnevamento, time);
			this.bottoneInneva.Appari();
		}
		this.canTap = true;
		yield break;
	}

	public void Inizializza(RenderTexture renderTexture)
	{
		Dependencies.impostazioni.RenderTextureDefault = renderTexture;
		this.oldPercentuale = 0f;
		this.timerNevePresa = 0f;
		this.scriptDisegno.DisegnaSuRenderTexture(0f, this.area);
		// The cast truncates the target, so 72.5 becomes 72.
		this.scriptDisegno.sogliaPercentuale = (int)(Dependencies.mostraTutorial ? this.sogliaAreaCompletata : 100f);
		Dependencies.resettaAreaNeve = true;
	}

	private IEnumerator DisattivaContorno()
	{
		// Real time is used, so the delay still elapses when Time.timeScale is 0.
		yield return new WaitForSecondsRealtime(1f);
		if (this.contorno != null && this.contorno.activeSelf)
		{
			this.contorno.SetActive(false);
		}
		yield break;
	}

	public void ImpostaStrati(int strati)
	{
		// Does nothing when the count is unchanged, which avoids a rebuild.
		if (this.stratoNeve != null && this.containerNeve != null && strati != this.stratiNeve)
		{
			this.stratiNeve = strati;
			this.GeneraNeve();
		}
	}

	public void Inneva()
	{
		// Starting by name lets StopCoroutine("InnevaCoroutine") stop it; each call starts a
		// separate run.
		this.StartCoroutine("InnevaCoroutine");
	}

	private IEnumerator InnevaCoroutine()
	{
		this.particelleSbuffo.Play();
		this.suonoMotore.Play();
		this.isInnevando = true;
		yield return new WaitForSeconds(0.5f);
		float grandezzaBlower = Dependencies.configSnowblowers.snowblower[this.stratiNeve].sogliaZolla;
		// Regenerates every snow sprite once, before the loop.
		this.GeneraNeve();
		while (grandezzaBlower > 0f)
		{
			yield return null;
			// dt/3 is always below the lower bound dt, so for a positive deltaTime Mathf.Clamp
			// returns dt and passo equals Time.deltaTime.
			float passo = Mathf.Clamp(Time.deltaTime * 0.33333334f, Time.deltaTime, 0.05f);
			// The shrink per frame is 84 × speed × dt². Example: speed 2 and dt 0.02 give 0.0672,
			// so the run lasts longer at higher frame rates.
			grandezzaBlower -= this.velocitaSnowBlower * (1.2f * 7f * (10f * Time.deltaTime)) * passo;
			// Raises the drawing's percentage by 2 × speed per second and caps it at sogliaZolla.
			this.scriptDisegno.percentualeCorrente = Mathf.Clamp(this.scriptDisegno.percentualeCorrente + this.velocitaSnowBlower * (2f * Time.deltaTime), 0f, (float)Dependencies.configSnowblowers.snowblower[this.stratiNeve].sogliaZolla);
			this.scriptDisegno.creaSfumatura = (this.scriptDisegno.percentualeCorrente < (float)Dependencies.configSnowblowers.snowblower[this.stratiNeve].sogliaZolla);
			// grandezzaBlower × 0.1 is clamped to [0.05, 1] and smoothed between 0.05 and 2.3.
			// Example: a value of 5 gives t 0.5 and a scale of 1.175, and 10 or more gives 2.3.
			this.scriptDisegno.scala = Mathf.SmoothStep(0.05f, 2.3f, Mathf.Clamp(grandezzaBlower * 0.1f, 0.05f, 1f));
			this.pennello.transform.localScale = new Vector3(this.scriptDisegno.scala, this.scriptDisegno.scala, this.scriptDisegno.scala);
		}
		this.particelleSbuffo.Stop();
		this.suonoMotore.Stop();
		this.isInnevando = false;
		yield break;
	}

	public void GeneraNeve()
	{
		if (!Dependencies.main.areaNeve.uguale)
		{
			Debug.Log("annuvolaNeve");
		}
		// GetComponentsInChildren includes the container itself, and the name check skips it.
		// Destroy runs at the end of the frame, so old flakes still exist while the new ones are
		// made.
		foreach (Transform figlio in this.containerNeve.gameObject.GetComponentsInChildren<Transform>())
		{
			if (figlio.gameObject.name != this.containerNeve.gameObject.name)
			{
				Destroy(figlio.gameObject);
			}
		}
		for (int j = 0; j < Dependencies.configSnowblowers.snowblower[this.stratiNeve].fiocchi; j++)
		{
			GameObject fiocco = UnityEngine.Object.Instantiate<GameObject>(this.stratoNeve, this.containerNeve);
			UnityEngine.SpriteRenderer rendererFiocco = fiocco.GetComponent<UnityEngine.SpriteRenderer>();
			float scalaFiocco = UnityEngine.Random.Range(Dependencies.configSnowblowers.snowblower[this.stratiNeve].scalaMinima, Dependencies.configSnowblowers.snowblower[this.stratiNeve].scalaMassima);
			fiocco.transform.localScale = new Vector3(scalaFiocco, scalaFiocco, 1f) * 1.8f;
			// x stays within ±0.3 × carica.x of the hat, y falls in [-5, -1], and z stays within
			// ±0.3 × carica.y of the hat.
			fiocco.transform.localPosition = new Vector3(Dependencies.hat.x + UnityEngine.Random.Range(-1f, 1f) * Dependencies.configSnowblowers.snowblower[this.stratiNeve].carica.x * 0.3f, UnityEngine.Random.Range(-2f, 2f) - 3f, Dependencies.hat.z + UnityEngine.Random.Range(-1f, 1f) * Dependencies.configSnowblowers.snowblower[this.stratiNeve].carica.y * 0.3f);
			fiocco.transform.eulerAngles += new Vector3(0f, UnityEngine.Random.Range(0f, 360f), 0f);
			rendererFiocco.color = new Color(1f, 1f, 1f, 1f * Dependencies.configSnowblowers.snowblower[this.stratiNeve].alpha);
			// caricaPerFiocco * fiocchi equals carica.y, so the first carica.y/2 flakes go to the shadow
			// layer and the rest to the snow layer. A fiocchi of 0 creates nothing.
			float caricaPerFiocco = Dependencies.configSnowblowers.snowblower[this.stratiNeve].carica.y / (float)Dependencies.configSnowblowers.snowblower[this.stratiNeve].fiocchi;
			rendererFiocco.sortingLayerName = ((j < (int)(caricaPerFiocco * (float)Dependencies.configSnowblowers.snowblower[this.stratiNeve].fiocchi / 2f)) ? "OmbraNeve" : "Neve");
			// Shadow flakes get -2000j − 1000 (j 0 gives -1000, j 1 gives -3000); snow flakes get
			// 200j − 2000, so j 10 gives 0.
			rendererFiocco.sortingOrder = ((j < (int)(caricaPerFiocco * (float)Dependencies.configSnowblowers.snowblower[this.stratiNeve].fiocchi / 2f)) ? (-Mathf.CeilToInt(j * 2000) - 1000) : (j * 200 - 2000));
			// The index is ceil(r × j / fiocchi), with r drawn from [0, sprite.Length). Example:
			// length 4, fiocchi 10, j 5 and r 3 give ceil(1.5) = 2. The rect takes the size of
			// sprite[0] for every texture.
			rendererFiocco.sprite = Sprite.Create(Dependencies.configSnowblowers.snowblower[this.stratiNeve].sprite[Mathf.Clamp(Mathf.CeilToInt((float)(UnityEngine.Random.Range(0, Dependencies.configSnowblowers.snowblower[this.stratiNeve].sprite.Length) * j) / (float)Dependencies.configSnowblowers.snowblower[this.stratiNeve].fiocchi), 0, Dependencies.configSnowblowers.snowblower[this.stratiNeve].sprite.Length - 1)], new Rect(0f, 0f, (float)Dependencies.configSnowblowers.snowblower[this.stratiNeve].sprite[0].width, (float)Dependencies.configSnowblowers.snowblower[this.stratiNeve].sprite[0].height), new Vector2(0.5f, 0.5f));
		}
	}

	private void Update()
	{
		// At 60 fps the factor is about 0.33, so the model closes a third of the gap to its target
		// each frame.
		this.snowBlower.transform.position = Vector3.Lerp(this.snowBlower.transform.position, this.posizioneSnowBlower.position, 20f * Time.deltaTime);
		this.snowBlower.transform.eulerAngles += new Vector3(0f, this.velocitaRotazioneSnowBlower * Time.deltaTime, 0f);
		if (this.timerCalcoloPercentuale > this.sogliaCalcoloPercentuale)
		{
			this.percentuale = this.scriptDisegno.CalcolaPercentuale(this.area) * 100f;
			this.timerCalcoloPercentuale = 0f;
		}
		else
		{
			this.timerCalcoloPercentuale += Time.deltaTime;
		}
		// Redraws every frame, even when no sample is taken.
		this.scriptDisegno.DisegnaSuRenderTexture(0f, this.area);
		if (this.percentuale > this.sogliaNevePresa && !this.isInnevando)
		{
			// Coverage must stay above the threshold for more than 0.25 s of frames before snowing
			// starts.
			if (this.timerNevePresa > 0.25f)
			{
				this.Inneva();
				this.timerNevePresa = 0f;
			}
			else
			{
				this.timerNevePresa += Time.deltaTime;
			}
		}
		float completamento = this.percentuale / this.scriptDisegno.sogliaPercentuale;
		// The slowed speed is multiplied by 0.75 while completion is under 80%. Example: target
		// 100, coverage 50, max 4 and slowed 2 give lerp(4, 1.5, 0.5) = 2.75. Lerp clamps the
		// completion ratio to [0, 1].
		this.velocitaSnowBlower = Mathf.Lerp(this.velocitaSnowBlowerMassimo, this.velocitaSnowBlowerRallentato * ((((1f - completamento) == 0f) ? 1f : (1f - completamento)) > 0.2f ? 0.75f : 1f), this.percentuale / this.scriptDisegno.sogliaPercentuale);
		if (this.percentuale != this.oldPercentuale)
		{
			this.oldPercentuale = this.percentuale;
		}
	}

	public void OnPress(Tocco tocco)
	{
		// All input is ignored until Start has set canTap.
		if (canTap)
        {
			this.premuto = true;
		}
	}

	public void OnKeep(Tocco tocco)
	{
		if (canTap)
        {
			// With drawing disabled, a held touch only cancels the press.
			if (!Dependencies.disegnaNeve)
			{
				this.premuto = false;
			}
			else
			{
				if (this.premuto)
				{
					if (tocco.hit.collider.gameObject == this.bottoneInneva.gameObject)
					{

						AudioManager.Instance.Play(this.suoniNeve[3]);
						this.bottoneInneva.Appari();

						// Outside the tutorial, coverage under 90 asks for confirmation before
						// ending.
						bool warningIncoming = !Dependencies.mostraTutorial && percentuale < 90;
						// Unlike continueNeveCompleta, this path also destroys every object under
						// the snow container that has a collider.
						Action continueNeveQuasiCompleta = delegate()
						{
							this.bottoneInneva.Scompari(false);
							this.bottoneInneva.gameObject.GetComponent<Collider>().enabled = false;
							Dependencies.fine = true;
							Dependencies.resettaAreaNeve = true;
							Dependencies.hat.rigidbody.useGravity = false;
							Dependencies.hat.rigidbody.isKinematic = true;
							Collider[] collidersNeve = Dependencies.manager.gameNeve.SnowBlower.containerNeve.gameObject.GetComponentsInChildren<Collider>();
							for (int j = 0; j < collidersNeve.Length; j++)
							{
								Destroy(collidersNeve[j].gameObject);
							}
							Dependencies.manager.camerasManager.cameraNeve.Visibilita(false);
							Dependencies.manager.camerasManager.sceneCamera.gameObject.AddComponent<DepthOfField>();
							LorrariaTween.Audio(this.suonoMotore, 0f, 2f);
							AudioManager.Instance.Play(this.suoniNeve[8]);
							Dependencies.hat.anim.SetLayerWeight(1, 0f);
							Dependencies.hat.anim.SetTrigger("Balla");
							Dependencies.hat.cam.SwitchCamera(Dependencies.hat.camShow[Dependencies.hat.cam.vista]);
							// The outer loop repeats the whole group pass once per snowy
							// enclosure. Example: 2 enclosures and 3 groups give 6 AbilitaSfere
							// calls.
							for (int k = 0; k < Dependencies.configurazione.GetRecintiCheHannoLaNeve().Count; k++)
							{
								for (int l = 0; l < Dependencies.manager.cartelle.gruppi.Count; l++)
								{
									Dependencies.manager.cartelle.gruppi[l].root.GetComponent<ControllerCartelloNeve>().AbilitaSfere();
								}
							}
							AudioManager.Instance.Play(this.suoniNeve[12]);
						};
						Action continueNeveCompleta = delegate ()
                        {
							this.bottoneInneva.Scompari(false);
							this.bottoneInneva.gameObject.GetComponent<Collider>().enabled = false;
							Dependencies.fine = true;
							Dependencies.resettaAreaNeve = true;
							Dependencies.hat.rigidbody.useGravity = false;
							Dependencies.hat.rigidbody.isKinematic = true;
							Dependencies.manager.camerasManager.cameraNeve.Visibilita(false);
							Dependencies.manager.camerasManager.sceneCamera.gameObject.AddComponent<DepthOfField>();
							LorrariaTween.Audio(this.suonoMotore, 0f, 2f);
							AudioManager.Instance.Play(this.suoniNeve[8]);
							Dependencies.hat.anim.SetLayerWeight(1, 0f);
							Dependencies.hat.anim.SetTrigger("Balla");
							Dependencies.hat.cam.SwitchCamera(Dependencies.hat.camShow[Dependencies.hat.cam.vista]);
							for (int k = 0; k < Dependencies.configurazione.GetRecintiCheHannoLaNeve().Count; k++)
							{
								for (int l = 0; l < Dependencies.manager.cartelle.gruppi.Count; l++)
								{
									Dependencies.manager.cartelle.gruppi[l].root.GetComponent<ControllerCartelloNeve>().AbilitaSfere();
								}
							}
							AudioManager.Instance.Play(this.suoniNeve[12]);
						};
						
						if (warningIncoming)
						{
							string warningId = "neve_troppo_incompleta";
							// Localized strings come from the id and its _description, _confirm
							// and _cancel keys in the current language; confirming runs
							// continueNeveQuasiCompleta.
							string titolo = Dependencies.manager.lingue.databaseOggetti[warningId][Dependencies.configurazione.lingua];
							string descrizione = Dependencies.manager.lingue.databaseOggetti[warningId + "_description"][Dependencies.configurazione.lingua];
							string conferma = Dependencies.manager.lingue.databaseOggetti[warningId + "_confirm"][Dependencies.configurazione.lingua];
							string annulla = Dependencies.manager.lingue.databaseOggetti[warningId + "_cancel"][Dependencies.configurazione.lingua];

							Dependencies.manager.inputManager.GoToState(InputManager.StatiInput.WARNING_ENABLED);
							Popups.ShowWarningPopup(titolo, descrizione, continueNeveQuasiCompleta, conferma, annulla);
							return;
						}

						bool warningCompletataIncoming = !Dependencies.mostraTutorial && percentuale >= 90;
						if (warningCompletataIncoming)
						{
							string warningId = "neve_completata";
							string titolo = Dependencies.manager.lingue.databaseOggetti[warningId][Dependencies.configurazione.lingua];
							string descrizione = Dependencies.manager.lingue.databaseOggetti[warningId + "_description"][Dependencies.configurazione.lingua];

							Dependencies.manager.inputManager.GoToState(InputManager.StatiInput.WARNING_ENABLED);
							// Coverage of 90 or more shows an informational popup whose callback
							// ends the game.
							Popups.ShowPopup(titolo, descrizione, continueNeveCompleta);
							return;
						}

						// Only the tutorial reaches this line, and it ends the game without a
						// popup.
						continueNeveCompleta();
					}
					this.premuto = false;
				}
			}
		}
	}

	public void OnRelease(Tocco tocco)
	{
		if (canTap)
        {
			this.premuto = false;
			// Releasing a touch hides the starting clump and stops the snow particles and the
			// engine sound.
			if (this.zollaIniziale.activeSelf)
			{
				this.zollaIniziale.SetActive(false);
			}
			if (this.particelleNeve.isPlaying)
			{
				this.particelleNeve.Stop();
			}
			this.suonoMotore.Stop();
		}
    }
}
