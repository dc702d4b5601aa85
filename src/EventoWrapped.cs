/*
 * Wraps a UnityEvent so that invocation is skipped when it has neither inspector-set (persistent)
 * listeners nor code-added ones. Code-added listeners are counted only when added or removed
 * through this class's own methods.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class EventoWrapped
{
	[SerializeField]
	public UnityEvent evento;

	/// <summary>
	/// Tracks listeners added at runtime, because UnityEvent gives a count of its persistent
	/// listeners only.
	/// </summary>
	private int runtimeListenerCount;
	public int GetPersistentEventCount()
	{
		return evento.GetPersistentEventCount();
	}
	
	public int GetRuntimeEventCount()
	{
		return this.runtimeListenerCount;
	}
	
	public int GetEventCount()
	{
		return this.GetPersistentEventCount() + this.GetRuntimeEventCount();
	}
	
	public void Invoke()
	{
		if (this.GetEventCount() > 0)
		{
			this.evento.Invoke();
		}
	}
	
	public void AddRuntimeListener(UnityAction funzione)
	{
		this.evento.AddListener(funzione);
		this.runtimeListenerCount++;
	}
	
	public void RemoveRuntimeListener(UnityAction funzione)
	{
		this.evento.RemoveListener(funzione);
		this.runtimeListenerCount--;
	}
}

[Serializable]
public class EventoWrapped<T> : EventoWrapped
{
	[SerializeField]
	public new UnityEvent<T> evento;

	/// <summary>
	/// Adds this typed event's persistent count to the shared runtime counter; when the total is
	/// zero it logs and does not invoke.
	/// </summary>
	public void Invoke(T parametro)
	{
		if (this.evento.GetPersistentEventCount() + this.GetRuntimeEventCount() > 0)
		{
			this.evento.Invoke(parametro);
		}
		else
		{
			Debug.Log("invocazione evento saltata -> no listeners");
		}
	}
}
