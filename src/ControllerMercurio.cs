using UnityEngine;

public class ControllerMercurio : MonoBehaviour
{
	public GameObject dito;
	public float potenzaShake;
	/// <summary>
	/// Unity serializes this public array, so its contents come from the Inspector.
	/// </summary>
	public Rigidbody[] rigidbodies;

	/// <summary>
	/// Throws every blob in a random direction with potenzaShake.
	/// </summary>
	public void Shake()
	{
		foreach (var rigidbody in rigidbodies)
			rigidbody.AddForce(Random.insideUnitSphere * potenzaShake, ForceMode.Impulse);
	}

	/// <summary>
	/// The finger pushes the blobs while the touch lasts.
	/// </summary>
	public void OnPress()
	{
		dito.SetActive(true);
	}

	public void OnKeep(Tocco tocco)
	{
		dito.transform.position = tocco.posizioneMondo;
	}

	public void OnRelease()
	{
		dito.SetActive(false);
	}
}
