using UnityEngine;

public class MangiaMonetePiggy : MonoBehaviour
{
	public ControllerPiggyBank controllerPiggy;

	/// <summary>
	/// Unity calls this only if one collider is a trigger and one side has a Rigidbody.
	/// </summary>
	public void OnTriggerEnter(Collider collider)
	{
		// A coin dropped in the slot goes into the pig.
		MonetaPiggy moneta = collider.GetComponentInParent<MonetaPiggy>();
		if (moneta != null)
		{
			moneta.Disattiva();
			controllerPiggy.MonetaInserita(moneta.gameObject);
		}
	}
}
