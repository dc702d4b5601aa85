/*
 * On any trigger entry, this passes controller.pallaBianca, its own transform and true to
 * PallaInBuca.
 */
using UnityEngine;

public class PallaBiliardoBianca : MonoBehaviour
{
	public PoolTable controller;

	private void OnTriggerEnter(Collider collider)
	{
		controller.PallaInBuca(controller.pallaBianca, transform, true);
	}
}
