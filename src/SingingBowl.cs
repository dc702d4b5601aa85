/*
 * Turns a hand-tracked touch that circles a pivot into a rubbing gesture that sounds a bowl. Each
 * frame the hand state is reduced to a press edge and a release edge. A press that lands on
 * layerMask starts the gesture and plays the dong clip, and while the touch is held the collider
 * follows the hand over layerMask2. The signed angle between the pointer and the collider, both
 * seen from the flattened camera pivot, is tracked frame to frame. Its sweep flips the mallet
 * every half turn and feeds a volume modifier that decays over time and drives the looping sound.
 */
using UnityEngine;

public class SingingBowl : MonoBehaviour {

	
	public Transform puntatore;
	public Transform collisore;
	public Transform mazza;

	/// <summary>
	/// True from a press that hits layerMask until release or until the ray misses layerMask2; the
	/// collider, angle and mallet update only while it holds.
	/// </summary>
	public bool toccato;

	public Transform pernoMazza;

	public Transform pernoCamera;

	public float lerpSpeed;

	/// <summary>
	/// Signed sweep in degrees since the press or the last mallet flip; the reset below keeps it
	/// between -180 and 180 from one frame to the next.
	/// </summary>
	public float angolo;
	[Range(0, 1)] public float volume;

	/// <summary>
	/// Gain factor from 0 to 1 that scales volume; sweeping raises it and velocitaFadeOutVolume
	/// decays it.
	/// </summary>
	public float modificatoreVolume;

	public float velocitaFadeOutVolume;

	public float volumeLerpSpeed;

	float oldAngolo;

	Vector3 posizioneNormalizzataPuntatore;
	Vector3 posizioneNormalizzataCollisore;

	public AudioSource suono;
	public AudioSource suonoDong;
	public AudioClip suonoDongClip;
	float timerInputGiu;
	public float sogliaTap;
	int numTocchi;

	bool inputGiu;
	bool inputSu;
	bool inputOn;
	// Kept from frame to frame, so a held touch begins once and ends once.
	bool teneTouched;
	Vector3 inputPosition;

	public Camera teleCamera;

	public LayerMask layerMask;
	public LayerMask layerMask2;


	void Update () {
		
		#region input mano

		inputGiu = false;
		inputSu = false;
		RaycastHit hit;

		Vector3 inputPos = Vector3.zero;

		// Press and release are edges against teneTouched; with no HandTracker both stay false and
		// inputPos stays at zero.
		if (FindObjectOfType<HandTracker>() != null) {
			if (FindObjectOfType<HandTracker>().CanSeeHand()) {

				if (FindObjectOfType<HandTracker>().IsTouching() && !teneTouched) {
					inputSu = false;
					inputGiu = true;
					teneTouched = true;
				}

				if (!FindObjectOfType<HandTracker>().IsTouching() && teneTouched) {
					inputSu = true;
					inputGiu = false;
					teneTouched = false;
				}
			}
			inputPos = FindObjectOfType<HandTracker>().GetPosition();
		}

		#endregion

		

		if (inputGiu) { 
			if (Physics.Raycast(teleCamera.ScreenPointToRay(inputPos), out hit, Mathf.Infinity, layerMask)) {
				toccato = true;

				angolo = 0;

				puntatore.position = new Vector3(puntatore.position.x, 0, puntatore.position.z);
				collisore.position = new Vector3(collisore.position.x, 0, collisore.position.z);


				posizioneNormalizzataPuntatore = new Vector3(pernoCamera.position.x, 0, pernoCamera.position.z) - puntatore.position;
				posizioneNormalizzataCollisore = new Vector3(pernoCamera.position.x, 0, pernoCamera.position.z) - collisore.position;

				// Seeds the previous angle, so the first held frame counts only new movement and
				// not the angle already between the two.
				oldAngolo = Vector3.SignedAngle(posizioneNormalizzataPuntatore, posizioneNormalizzataCollisore, Vector3.up);

				if (suonoDongClip != null) {
					suonoDong.clip = suonoDongClip;
					suonoDong.Play();
				}
				

				FindObjectOfType<GameManager>().ripro = true;
				
			}	
		}

		if (inputSu) {
			inputOn = false;
			toccato = false;
		}

		if (toccato) {
			
			if (Physics.Raycast(teleCamera.ScreenPointToRay(inputPos), out hit, Mathf.Infinity, layerMask2)) {
				Vector3 posCollisore = hit.point;
				// The collider follows the ray hit over the ground plane, y zeroed, so it can go
				// round the pivot.
				posCollisore.y = 0;
				collisore.transform.position = Vector3.Lerp(collisore.transform.position, posCollisore, Time.deltaTime * lerpSpeed);
			}
			else {
				toccato = false;
				inputOn = false;
			}

			posizioneNormalizzataCollisore = new Vector3(pernoCamera.position.x, 0, pernoCamera.position.z) - collisore.position;
			posizioneNormalizzataCollisore = Vector3.Normalize(posizioneNormalizzataCollisore);

			posizioneNormalizzataPuntatore = new Vector3(pernoCamera.position.x, 0, pernoCamera.position.z) - puntatore.position;
			posizioneNormalizzataPuntatore = Vector3.Normalize(posizioneNormalizzataPuntatore);

			float angoloCorrente = Vector3.SignedAngle(posizioneNormalizzataPuntatore, posizioneNormalizzataCollisore, Vector3.up);
			// The sweep since the last frame adds up to the half turn, and rubbing the rim rings
			// the bowl: half a turn brings the volume to full.
			float deltaAngolo = Mathf.DeltaAngle(oldAngolo, angoloCorrente);
			// DeltaAngle takes the short way across the ±180 seam: going from 170 to -170 gives
			// 20, not -340.
			oldAngolo = angoloCorrente;
			angolo += deltaAngolo;
			modificatoreVolume = Mathf.Clamp01(modificatoreVolume + Mathf.Abs(deltaAngolo) / 180f);


			// A half turn in either direction turns the mallet 180 degrees about its local y and
			// restarts the count.
			if (angolo >= 180f) {
				Vector3 rotation = mazza.transform.localEulerAngles;
				rotation.y = rotation.y + 180;
				mazza.transform.localEulerAngles = rotation;
				angolo = 0;
			}

			else if (angolo <= -180f) {
				Vector3 rotation = mazza.transform.localEulerAngles;
				rotation.y = rotation.y + 180;
				mazza.transform.localEulerAngles = rotation;
				angolo = 0;
			}
		}

		if (modificatoreVolume > 0) {
			suono.volume = Mathf.Lerp(suono.volume, (volume * modificatoreVolume), Time.deltaTime * volumeLerpSpeed);
			// Exponential decay: with velocitaFadeOutVolume at 2 and 60 fps, each frame removes
			// about 3.3% of the modifier, while the lerp above eases the audible volume toward
			// volume times modifier.
			modificatoreVolume -= (modificatoreVolume * Time.deltaTime) * velocitaFadeOutVolume;
		}
		else {
			suono.volume = Mathf.Lerp(suono.volume, 0, Time.deltaTime * volumeLerpSpeed);
		}
	}
}
