/*
 * Switches one pathway's tile material to the controller's dirty, to-clean or clean material.
 */
using UnityEngine;

public class TilePathway : MonoBehaviour
{
	public void MaterialeSporco()
	{
		this.piastrelle.material = this.controller.materialePathwaySporco;
	}

	public void MaterialeDaPulire()
	{
		this.piastrelle.material = this.controller.materialePathway;
	}

	public void MaterialePulito()
	{
		this.piastrelle.material = this.controller.materialePathwayPulito;
	}

	public PressureWashing controller;

	public MeshRenderer piastrelle;
}
