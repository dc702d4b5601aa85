/*
 * Component storing a colour, with ImpostaLuce callable publicly as well as from Start.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class LuceAmbientaleIlluminazioneGlobale : MonoBehaviour
{
	public Color colore;

	private void Start()
	{
	}

	public void ImpostaLuce()
	{
	}

	/// <summary>
	/// Unity calls this in the editor whenever an Inspector value changes.
	/// </summary>
	private void OnValidate()
	{
	}
}
