using Il2CppDummyDll;
using UnityEngine;

/// <summary>
/// Bouncy ball taking a colour from colori and playing suoni on impacts above sogliaRumore.
/// </summary>
public class PallaGommosa : MonoBehaviour
{
	[FieldOffset(Offset = "0x18")]
	public AudioClip[] suoni;

	[FieldOffset(Offset = "0x20")]
	public float sogliaRumore;

	[FieldOffset(Offset = "0x24")]
	public float modificatoreVolume;

	[FieldOffset(Offset = "0x28")]
	public Color[] colori;

	/// <summary>
	/// Per-instance material, so tinting one ball leaves the shared asset alone.
	/// </summary>
	[FieldOffset(Offset = "0x30")]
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
