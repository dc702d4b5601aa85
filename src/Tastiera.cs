using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class Tastiera : MonoBehaviour
{
	public void Scrivi(string lettera)
	{
		// A null text is replaced with an empty string before appending, so the first letter
		// starts a fresh line of text.
		if (this.scritta.text == null)
		{
			this.scritta.text = "";
		}
		this.scritta.text += lettera;
	}

	public void Capo()
	{
		if (this.scritta.text == null)
		{
			this.scritta.text = "";
		}
		this.scritta.text += "\n";
		if (this.debug)
		{
			Debug.Log(this.scritta.text);
		}
	}

	public void Cancella()
	{
		// Nothing to delete on null or empty text; Remove would throw on an empty string.
		if (this.scritta.text == null || this.scritta.text == "")
		{
			return;
		}
		this.scritta.text = this.scritta.text.Remove(this.scritta.text.Length - 1);
	}

	public void StartCancella()
	{
		// The handle is kept so StopCancella can end this exact repeat loop.
		this.cancelleCoroutine = base.StartCoroutine(this.CancellaCoroutine());
	}

	public void StopCancella()
	{
		base.StopCoroutine(this.cancelleCoroutine);
	}

	/// <summary>
	/// A key finished its press: its letter is typed, with one of suoniTasto at volume, its pitch
	/// varied by up to randomPitch.
	/// </summary>
	public void tastoPremuto(string lettera, float volume, float randomPitch)
	{
		this.Scrivi(lettera);
		AudioManager.Instance.Play(this.suoniTasto, 1f, randomPitch, volume, -1);
	}

	/// <summary>
	/// Deletes a letter every tempoRipetizione seconds while the delete key is held.
	/// </summary>
	private IEnumerator CancellaCoroutine()
	{
		while (true)
		{
			this.Cancella();
			yield return new WaitForSeconds(this.tempoRipetizione);
		}
	}

	public bool debug;

	public AudioClip[] suoniTasto;

	public float tempoRipetizione = 0.4f;

	public string carattereCursore = "|";

	public Text scritta;

	private Coroutine cancelleCoroutine;
}
