using Il2CppDummyDll;
using UnityEngine;

/// <summary>
/// Shadow pinned to the height coordinataY, with posizioneLocale as its local offset.
/// </summary>
public class OmbraPallone : MonoBehaviour
{
	[FieldOffset(Offset = "0x18")]
	public float coordinataY;

	[FieldOffset(Offset = "0x1C")]
	public Vector3 posizioneLocale;

	/// <summary>
	/// LateUpdate runs after every Update, so this sees where the followed object ended up this
	/// frame.
	/// </summary>
	private void LateUpdate()
	{
	}
}
