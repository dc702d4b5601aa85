using UnityEngine;

/// <summary>
/// The soap cutting knife: it follows the finger, and each piece of the bar it passes through
/// falls off and is counted by the controller.
/// </summary>
public class ColtelloSoapCut : MonoBehaviour
{
	public ControllerSoapCut controller;

	public void OnKeep(Tocco tocco)
	{
		base.transform.position = tocco.posizioneMondo;
	}

	private void OnTriggerEnter(Collider other)
	{
		Rigidbody pezzo = other.attachedRigidbody;
		if (!this.controller.canTap || pezzo == null || !pezzo.isKinematic || other.transform.parent != this.controller.containerSaponetta)
		{
			return;
		}
		pezzo.isKinematic = false;
		this.controller.QuadrottoTagliato();
	}
}
