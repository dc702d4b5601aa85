using UnityEngine;

public class PianoforteTasto : MonoBehaviour
{
	/// <summary>
	/// Touch callback taking a Tocco, like PezzoBento's handlers.
	/// </summary>
	public void OnRelease(Tocco tocco)
	{
	}

	public void Premi()
	{
	}

	public void Rilascia()
	{
	}

	private void ImpostaTocchiSulTasto(int tocchiDaAggiungere)
	{
	}

	private void Suona()
	{
	}

	private void InterrompiSuono()
	{
	}

	public AudioSource audioSource;

	[ReadOnly]
	[SerializeField]
	private int tocchiSulTasto;

	/// <summary>
	/// Touch count before the latest change, kept next to the current count for comparison.
	/// </summary>
	private int tocchiSulTastoPrecedenti;
}
