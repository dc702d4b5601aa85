/*
 * On any trigger entry, this hands its Rigidbody, its transform and the bianca flag to
 * PallaInBuca.
 */
using UnityEngine;

public class PallaBiliardo : MonoBehaviour
{
	public PoolTable controller;

	public bool bianca;

	private void OnTriggerEnter(Collider collider)
	{
		controller.PallaInBuca(GetComponent<Rigidbody>(), transform, bianca);
	}
}
