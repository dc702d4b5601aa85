using UnityEngine;

/// <summary>
/// Moves a pencil whose trail draws the sketch, playing a random clip on press and while dragging.
/// </summary>
public class SketchController : MonoBehaviour {

    // Reference to the pencil
    public Transform matita;

    public TrailRenderer scia;

    // Velocity at which the sketch moves in Lerp
    public float velocitaLerp;

    public AudioClip[] suoniHit;
    public AudioClip[] suoniTrascinamento;

    public void OnPress (Tocco tocco) {
		// Input is ignored while the coin menu flag is set.
		if (!GameManager.menuGettoni) {

            // Move the sketch to the press location
            matita.position = tocco.posizioneMondo;
            FindObjectOfType<GameManager>().ripro = true;

            // Play a random audio clip
            if (suoniHit.Length > 0)
                AudioManager.Instance.Play(suoniHit[Random.Range(0, suoniHit.Length)], 1f, 0.5f);
        }
	}

	public void OnBeginDrag (Tocco tocco) {
		// Clearing at drag start drops the segment left by the pencil jumping to the press point,
		// so each stroke starts clean.
		if (!GameManager.menuGettoni) scia.Clear();
	}

	/// <summary>
	/// The pencil eases toward the touch instead of snapping, which smooths the drawn line.
	/// </summary>
	public void OnDrag (Tocco tocco) {

		if (!GameManager.menuGettoni) {
			// Store input position
			Vector3 pos = tocco.posizioneMondo;

			// Lerp the position of the sketch
			matita.position = Vector3.Lerp(matita.position, pos, Time.deltaTime * velocitaLerp);

			// Play a random audio clip
			if (suoniTrascinamento.Length > 0)
				AudioManager.Instance.Play(suoniTrascinamento[Random.Range(0, suoniTrascinamento.Length)], 1f, 0.5f);
		}
	}
	
	/// <summary>
	/// The stroke ends where the finger lifts: the pencil, which eases behind the touch, catches up.
	/// </summary>
	public void OnRelease (Tocco tocco) {
		if (!GameManager.menuGettoni) matita.position = tocco.posizioneMondo;
	}
	

	public void Cancella () {
		scia.Clear();
	}
}
