using Il2CppDummyDll;
using UnityEngine;

public class PallaBiliardoBianca : MonoBehaviour
{
	[FieldOffset(Offset = "0x18")]
	public PoolTable controller;

	/// <summary>
	/// Trigger contact for the cue ball, reported to controller.
	/// </summary>
	private void OnTriggerEnter(Collider collider)
	{
		controller.PallaInBuca(controller.pallaBianca, transform, true);
	}
}
