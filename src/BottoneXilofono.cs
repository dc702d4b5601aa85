/*
 * Xylophone key that passes its clip and pitch to AudioManager when Suona runs; in stone mode,
 * with no touches, its pitch drops 0.03845 per second.
 */
using UnityEngine;

public class BottoneXilofono : MonoBehaviour
{
	public float pitch;

	public AudioClip suono;

	public Collider2D myCollider;

	public GameObject particella;

	public bool collisioneAttiva;

	private bool toccato;

	private void Update()
	{
		if (this.myCollider.enabled && Input.touchCount <= 0 && GameManager.Instance.isStoneMode && !this.toccato)
		{
			this.pitch += -0.03845f * Time.deltaTime;
		}
	}

	public void Suona(Tocco tocco)
	{
		AudioManager.Instance.Play(this.suono, this.pitch);
	}
}
