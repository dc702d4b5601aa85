using UnityEngine;

public class PianoforteTasto : MonoBehaviour
{
	/// <summary>
	/// Touch callback taking a Tocco, like PezzoBento's handlers.
	/// </summary>
	public void OnRelease(Tocco tocco)
	{
		Rilascia();
	}

	public void Premi()
	{
		ImpostaTocchiSulTasto(1);
	}

	public void Rilascia()
	{
		ImpostaTocchiSulTasto(-1);
	}

	/// <summary>
	/// The key sounds from the first finger on it until the last one leaves it.
	/// </summary>
	private void ImpostaTocchiSulTasto(int tocchiDaAggiungere)
	{
		tocchiSulTastoPrecedenti = tocchiSulTasto;
		tocchiSulTasto = Mathf.Max(0, tocchiSulTasto + tocchiDaAggiungere);
		if (tocchiSulTastoPrecedenti == 0 && tocchiSulTasto > 0)
			Suona();
		else if (tocchiSulTastoPrecedenti > 0 && tocchiSulTasto == 0)
			InterrompiSuono();
	}

	private void Suona()
	{
		audioSource.Play();
	}

	private void InterrompiSuono()
	{
		audioSource.Stop();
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
