/*
 * Draws ink strokes from a hand-tracked touch. A press edge whose ray hits layerMask spawns a new
 * stroke object under containerScie and plays a random sound. While the touch is held, the stroke
 * eases toward the hit point's x, with y and z pinned to the brush, and spawns mirror children up
 * to tocchiMassimi. Releasing hands the stroke to its SgranaScia animation, and Cancella and Undo
 * act on the most recent stroke through oldScia. The drawing board is shown or hidden through
 * DrawPanelData, except while GameManager.menuGettoni is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmoothInk : MonoBehaviour {

    public LayerMask layerMask;
    public int tocchiMassimi;
    public float velocitaLerp;
    public GameObject prefabTocco;
    public GameObject prefabToccoMirror;
	public Transform pennello;

    public GameObject sciaAttuale;
    public Transform containerScie;

    public AudioClip[] suoni;
	/// <summary>
	/// The last stroke that was finished or erased; Undo acts on it once and then clears it.
	/// </summary>
	GameObject oldScia;

	public GameObject pulsanteUndo;
	public GameObject pulsanteCancella;

	Camera teleCamera;

    void Start () {
        teleCamera = Camera.main;
    }

	/// <summary>
	/// True from a press that hits layerMask until release, or until a ray on a held frame misses.
	/// </summary>
	bool toccato;
	// Kept from frame to frame, so a held touch begins once and ends once.
	bool teneTouched;


	/// <summary>
	/// Hides the board when DrawPanelData reports it active, and shows it otherwise.
	/// </summary>
	public void TogglePennello () {
		if (FindObjectOfType<DrawPanelData>().attivo) {
			ScompariPennello();
		}
		else {
			AppariPennello();
		}
	}

    void Update () {
        #region input mano

        bool inputGiu = false;
        bool inputSu = false;

        Vector3 inputPos = Vector3.zero;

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

        #region Inizio del tratto

        //INIZIO A TOCCARE
		if (inputGiu) {
			RaycastHit hit;
			if (Physics.Raycast(teleCamera.ScreenPointToRay(inputPos), out hit, Mathf.Infinity, layerMask)) {

				toccato = true;

				Vector3 posTocco = hit.point;

				posTocco.y = pennello.position.y;
				posTocco.z = pennello.position.z;

				// The new stroke becomes sciaAttuale and stays so after release, until the next
				// press that hits.
				sciaAttuale = Instantiate(prefabTocco, hit.point, Quaternion.identity, containerScie);

				if (suoni.Length > 0)
					AudioManager.Instance.Play(suoni[UnityEngine.Random.Range(0, suoni.Length)], 1f, 0.05f, 0.5f);

                FindObjectOfType<GameManager>().ripro = true;


                //SPECCHIO

                if (hit.collider != null && hit.collider.gameObject.name == "SwipeArea (2)") {
					// A press on the object named SwipeArea (2) also spawns a mirror touch, at ten
					// times scale, directly under containerScie.
					GameObject toccoSpecchio = Instantiate(prefabToccoMirror, hit.point, Quaternion.identity, containerScie);
					toccoSpecchio.transform.localScale = new Vector3(10, 10, 10);
				}
			}
		}

		//FINISCI IL TRATTO AL RILASCIO
		else if (inputSu) {
			toccato = false;
			// FinisciTratto records the stroke as oldScia before starting its Sgrana animation.
			if (sciaAttuale != null)
				StartCoroutine(FinisciTratto(sciaAttuale.transform.GetChild(0).position, sciaAttuale));
		}

		#endregion

        #region Continuazione del tratto

        //CONTINUA A TRACCIARE MENTRE TIENI PREMUTO
        if (toccato) {
			RaycastHit hit;
			if (Physics.Raycast(teleCamera.ScreenPointToRay(inputPos), out hit, Mathf.Infinity, layerMask)) {

                Vector3 posLerp = hit.point;

				posLerp.y = pennello.position.y;
				posLerp.z = pennello.position.z;

				if (sciaAttuale != null ) {
					sciaAttuale.transform.position = Vector3.Lerp(sciaAttuale.transform.position, posLerp, Time.deltaTime * velocitaLerp);

					//SPECCHIO

					if (sciaAttuale.transform.childCount <= tocchiMassimi && sciaAttuale != null) {
						if (hit.collider.gameObject.name != "SwipeArea (2)") {
							GameObject toccoSpecchio = Instantiate(prefabToccoMirror, hit.point, Quaternion.identity, sciaAttuale.transform);
							toccoSpecchio.transform.localScale = new Vector3(10, 10, 10);
						}
					}
				}
			}
            else {
				// A held ray that misses stops drawing without finishing the stroke; the release
				// edge still finishes it.
				toccato = false;
            }
		}
        #endregion
	}

	IEnumerator FinisciTratto (Vector3 pos, GameObject scia) {

		oldScia = scia;
		StartCoroutine(scia.GetComponent<SgranaScia>().Sgrana());
		yield return null;
	}

	public void ScompariPennello () {
		if (!GameManager.menuGettoni) {
			DrawPanelData drawPanel = FindObjectOfType<DrawPanelData>();
			drawPanel.attivo = false;
			drawPanel.board.SetActive(false);
		}
	}

	public void AppariPennello () {
		if (!GameManager.menuGettoni) {
			DrawPanelData drawPanel = FindObjectOfType<DrawPanelData>();
			drawPanel.attivo = true;
			drawPanel.board.SetActive(true);
		}
	}

	public void Cancella () {
		// Erases the newest stroke under containerScie by running its Sgrana, and stores it in
		// oldScia so Undo can act on it.
		if (containerScie.childCount != 0) {
			oldScia = containerScie.GetChild(containerScie.childCount - 1).gameObject;
			containerScie.GetChild(containerScie.childCount - 1).GetComponent<SgranaScia>().StartCoroutine(containerScie.GetChild(containerScie.childCount - 1).GetComponent<SgranaScia>().Sgrana());
			Debug.Log("Cancella");
		}
	}

	public void Undo () {
		if (oldScia != null) {
			// DisgranaDaZero runs only when the stroke's SgranaScia has animParticle set and
			// animTratto true.
			if (oldScia.GetComponent<SgranaScia>().animParticle != null && oldScia.GetComponent<SgranaScia>().animTratto) {
				oldScia.GetComponent<SgranaScia>().StartCoroutine(oldScia.GetComponent<SgranaScia>().DisgranaDaZero());
				oldScia = null;
			}
		}
	}
}
