using UnityEngine;

public class PiattinoIngredientiAlchemy : MonoBehaviour
{
	/// <summary>
	/// Press handler tied to the alchemy controller and a PoolSystem.
	/// </summary>
	public void OnPress(Tocco tocco)
	{
		// Takes a free ingredient from the pool where the plate was touched and puts it in hand.
		GameObject ingrediente = pool.Istanzia(tocco.posizioneMondo);
		if (ingrediente != null)
			controller.PrendiIngrediente(ingrediente.GetComponent<IngredienteAlchemy>());
	}

	public ControllerAlchemy controller;

	public PoolSystem pool;
}
