using UnityEngine;

public class TilePathway : MonoBehaviour
{
	public void MaterialeSporco()
	{
		// All three share the materials set on the controller, so tile states change together with
		// the controller's setup.
		this.piastrelle.material = this.controller.materialeSporco;
	}

	public void MaterialeDaPulire()
	{
		this.piastrelle.material = this.controller.materialeDaPulire;
	}

	public void MaterialePulito()
	{
		this.piastrelle.material = this.controller.materialePulito;
	}

	public PressureWashing controller;

	public MeshRenderer piastrelle;
}
