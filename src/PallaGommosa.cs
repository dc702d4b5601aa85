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
	}

	private void Update()
	{
	}

	private void OnCollisionEnter(Collision collision)
	{
	}
}
