using UnityEngine;

/// <summary>
/// Bouncy ball taking a colour from colori and playing suoni on impacts above sogliaRumore.
/// </summary>
public class PallaGommosa : MonoBehaviour
{
	public AudioClip[] suoni;

	public float sogliaRumore;

	public float modificatoreVolume;

	public Color[] colori;

	/// <summary>
	/// Per-instance material, so tinting one ball leaves the shared asset alone.
	/// </summary>
	private Material material;

	private void Start()
	{
		material = GetComponent<Renderer>().material;
		material.color = colori[Random.Range(0, colori.Length)];
	}

	private void Update()
	{
	}

	/// <summary>
	/// Only bounces faster than sogliaRumore are heard, louder the faster they are.
	/// </summary>
	private void OnCollisionEnter(Collision collision)
	{
		float velocita = collision.relativeVelocity.magnitude;
		if (velocita > sogliaRumore)
			AudioManager.Instance.Play(suoni, volume: Mathf.Clamp01(velocita * modificatoreVolume));
	}
}
