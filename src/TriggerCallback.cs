using UnityEngine;
using UnityEngine.Events;

public partial class TriggerCallback : MonoBehaviour
{
	/// <summary>
	/// Each event forwards only the name of the other collider, so listeners tell objects apart by
	/// name.
	/// </summary>
	public TriggerCallback.EventoStringa callbackEnter;
	public TriggerCallback.EventoStringa callbackStay;
	public TriggerCallback.EventoStringa callbackExit;

	public void OnTriggerEnter(Collider other)
	{
		this.callbackEnter.Invoke(other.name);
	}

	public void OnTriggerStay(Collider other)
	{
		this.callbackStay.Invoke(other.name);
	}

	public void OnTriggerExit(Collider other)
	{
		this.callbackExit.Invoke(other.name);
	}

	/// <summary>
	/// An event that hands over a name, serializable so the Inspector can wire it.
	/// </summary>
	[System.Serializable]
	public class EventoStringa : UnityEvent<string> { }
}
