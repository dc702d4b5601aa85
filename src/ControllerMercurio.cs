using UnityEngine;

public class ControllerMercurio : MonoBehaviour
{
	public GameObject dito;
	public float potenzaShake;
	/// <summary>
	/// Unity serializes this public array, so its contents come from the Inspector.
	/// </summary>
	public Rigidbody[] rigidbodies;

	public void Shake()
	{
	}

	public void OnPress()
	{
	}

	public void OnKeep(Tocco tocco)
	{
	}

	public void OnRelease()
	{
	}
}
