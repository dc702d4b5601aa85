/*
 * Drags a rake and its frame over the sand with the first touch, moving both by the finger's
 * world-space change each frame, and places marker objects under up to two fingers. Touching the
 * erase button at the start of a touch runs CancellaCoroutine instead. That coroutine spawns two
 * trail prefabs, fades the wave sprite from white to black, pulses its collider, then grows the
 * wave back to full scale. isAnimating, held for the whole erase, makes Update ignore the rake and
 * makes Cancella refuse a second erase. The sand sound plays once each time the rake starts
 * moving.
 */
using System;
using System.Collections;
using CalveNor.Shared.Utils;
using UnityEngine;
using Random = UnityEngine.Random;

public class ZenGarden : MonoBehaviour {
    //OGGETTI PARTE INIZIALE
    public Transform rastrello;
    public Transform struttura;

    //OGGETTI PARTE FINALE
    public Transform ondaTrans; //TRASFORMAZIONE ONDA
    public SpriteRenderer onda; //Sprite che disegna le linee
    public SpriteRenderer[] sassi;

    public Transform ondaAlto; //Linea arcobaleno
    public Transform ondaBasso; //Linea ondosa
    
    public Transform[] ditaObj;

    public LayerMask layerMaskRastrello;
	public LayerMask layerMaskBottoneCancellaOnda;

	public AnimationCurve ondaEntra;
	public AnimationCurve ondaEsci;
	public float tempoOndaEntra;
	public float tempoOndaEsci;
	public float tempoSu;
	public GameObject prefabScia;
	private GameObject nuovaScia;
	private GameObject nuovaScia1;

	private bool isAnimating = false;

	bool tocco1isDown;

	bool tocco2isDown;

    /// <summary>
    /// World-space movement of the first finger since the previous frame, applied equally to the
    /// rake and its frame.
    /// </summary>
    Vector3 incremento;

	/// <summary>
	/// First finger's previous world position. It is reset on TouchPhase.Began, so a new touch
	/// never jumps the rake by the distance from the last touch.
	/// </summary>
	Vector3 posizioneOld;

	Camera teleCamera;

	private bool audioIsPlaying = false;

	private Vector3 rastrelloStartPosition;
	private Vector3 strutturaStartPosition;
	public AudioClip suonoSabbia;
	public AudioClip suonoOnda;
	
	
	private void Start(){
		rastrelloStartPosition = rastrello.position;
		strutturaStartPosition = struttura.position;
		incremento = Vector3.zero;
		teleCamera = Camera.main;
	}



	/// <summary>
	/// The rake and its frame follow the first finger over the sand, the finger markers follow the
	/// fingers, and the sand sounds when the rake starts moving; a press on the erase button
	/// clears the sand instead.
	/// </summary>
	private void Update () {
		Touch[] tocchi = InputUtil.touches;
		// A finger counts as down in every phase except Ended and Canceled, so a finger lifted
		// this frame hides its marker at once.
		tocco1isDown = tocchi.Length > 0 && tocchi[0].phase != TouchPhase.Ended && tocchi[0].phase != TouchPhase.Canceled;
		tocco2isDown = tocchi.Length > 1 && tocchi[1].phase != TouchPhase.Ended && tocchi[1].phase != TouchPhase.Canceled;
		for (int i = 0; i < ditaObj.Length && i < tocchi.Length; i++) {
			Vector3 dito = teleCamera.ScreenToWorldPoint(tocchi[i].position);
			// Only x and y follow the finger; each marker keeps its own z depth.
			ditaObj[i].position = new Vector3(dito.x, dito.y, ditaObj[i].position.z);
		}
		if (ditaObj.Length > 0) ditaObj[0].gameObject.SetActive(tocco1isDown);
		if (ditaObj.Length > 1) ditaObj[1].gameObject.SetActive(tocco2isDown);

		// Lifting the finger or an erase in progress also clears the sound latch, so the next
		// movement plays the sand sound again.
		if (!tocco1isDown || isAnimating) {
			audioIsPlaying = false;
			return;
		}
		Vector3 posizione = teleCamera.ScreenToWorldPoint(tocchi[0].position);
		// Both this and posizioneOld take the rake's z, so the subtraction below never moves the
		// rake or frame in depth.
		posizione.z = rastrello.position.z;
		if (tocchi[0].phase == TouchPhase.Began) {
			// The erase button is checked only on the first frame of a touch, so a finger dragged
			// onto it does not erase.
			if (Physics2D.OverlapPoint(posizione, layerMaskBottoneCancellaOnda) != null) {
				Cancella();
				return;
			}
			posizioneOld = posizione;
		}
		// On the Began frame this is zero, since posizioneOld was just set to posizione.
		incremento = posizione - posizioneOld;
		posizioneOld = posizione;
		rastrello.position += incremento;
		struttura.position += incremento;
		// The sound starts only on the frame movement begins. A still frame resets the latch, so
		// the next movement plays it again.
		if (incremento != Vector3.zero && !audioIsPlaying) {
			audioIsPlaying = true;
			AudioManager.Instance.Play(suonoSabbia);
		}
		else if (incremento == Vector3.zero) audioIsPlaying = false;
	}
	 
    private void AumentaIncremento() {
	    
    }

	private IEnumerator SuonoSabbia() {
		AudioManager.Instance.Play(suonoSabbia);
		// The second play depends on isAnimating, which CancellaCoroutine keeps true for
		// tempoOndaEntra plus 0.7 s.
		yield return new WaitForSeconds(0.2f);
		if (isAnimating) {
			AudioManager.Instance.Play(suonoSabbia);
		}
	}

	public void Cancella() {
		if (!isAnimating) {
			// With no prefab set, an error is logged and the erase is skipped without touching
			// isAnimating.
			if (!prefabScia) {
				Debug.LogError("ATTENZIONE!!! Prefab onda non presente");
				return;
			}
			StartCoroutine(CancellaCoroutine());
		}
	}

	private IEnumerator CancellaCoroutine() {
		//Va a scuro la sabbia a tempo. Spinge la sabbia. Lo accompagna con un tween
		
		isAnimating = true;
		// The OR adds the layers in layerMaskRastrello to what the camera draws during the fade;
		// the AND NOT after the wait removes them again.
		teleCamera.cullingMask = teleCamera.cullingMask | layerMaskRastrello.value;
		nuovaScia = Instantiate(prefabScia, new Vector3(0, 2.1f, 0), Quaternion.identity);
		// Each trail is destroyed 5 s after it spawns, regardless of how far the coroutine has
		// got.
		Destroy(nuovaScia, 5f);
		nuovaScia1 = Instantiate(prefabScia, new Vector3(0, 2.1f, 0), Quaternion.identity);
		Destroy(nuovaScia1, 5f);
		StartCoroutine(SuonoSabbia());
		
		// The sprite colour runs from white to black over tempoOndaEntra, shaped by the ondaEntra
		// curve.
		var sand = LorrariaTween.Colore(ondaTrans.gameObject.GetComponent<SpriteRenderer>(), Color.black, tempoOndaEntra).SetFrom(Color.white);
		sand.SetCurvaAnimazione(ondaEntra);
		
		// The wave starts at zero scale and is grown back to one by the scale tween after the
		// collider pulse.
		ondaTrans.localScale = Vector3.zero;
		yield return new WaitForSeconds(tempoOndaEntra);
		teleCamera.cullingMask = teleCamera.cullingMask & ~layerMaskRastrello.value;
		// The collider is enabled for a 0.2 s window, then disabled again.
		ondaTrans.GetComponent<BoxCollider2D>().enabled = true;
		yield return new WaitForSeconds(0.2f);
		ondaTrans.GetComponent<BoxCollider2D>().enabled = false;
		
		var CancellazioneETwweenObject = LorrariaTween.Scala(ondaTrans.gameObject, Vector3.one, 0.5f);
		CancellazioneETwweenObject.SetCurvaAnimazione(ondaEsci);
		// Sets the wave's local position to (0, 0, -3) while the 0.5 s scale tween runs.
		ondaTrans.localPosition = new Vector3(0, 0, -3);
		yield return new WaitForSeconds(0.5f);

		// The whole erase lasts tempoOndaEntra + 0.7 s. For example, a 1 s entry gives 1.7 s
		// before Update moves the rake again.
		isAnimating = false;
	}
}
