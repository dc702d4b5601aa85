using UnityEngine;

public class MangiaMonetePiggy : MonoBehaviour
{
	public ControllerPiggyBank controllerPiggy;

	/// <summary>
	/// Unity calls this only if one collider is a trigger and one side has a Rigidbody.
	/// </summary>
	public void OnTriggerEnter(Collider collider)
	{
	}
}
