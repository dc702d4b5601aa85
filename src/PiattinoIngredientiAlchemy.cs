using UnityEngine;

public class PiattinoIngredientiAlchemy : MonoBehaviour
{
	/// <summary>
	/// Press handler tied to the alchemy controller and a PoolSystem.
	/// </summary>
	public void OnPress(Tocco tocco)
	{
	}

	public ControllerAlchemy controller;

	public PoolSystem pool;
}
