using Il2CppDummyDll;
using UnityEngine;

public class PallaBiliardo : MonoBehaviour
{
	[FieldOffset(Offset = "0x18")]
	public PoolTable controller;

	/// <summary>
	/// Marks the cue ball; other balls leave it false.
	/// </summary>
	[FieldOffset(Offset = "0x20")]
	public bool bianca;

	/// <summary>
	/// Needs a trigger collider on one side, since OnTriggerEnter fires only for triggers.
	/// </summary>
	private void OnTriggerEnter(Collider collider)
	{
		controller.PallaInBuca(GetComponent<Rigidbody>(), transform, bianca);
	}
}
