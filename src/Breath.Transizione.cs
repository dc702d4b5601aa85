using UnityEngine;

/// <summary>
/// The breath's own transitions: the title text that leaves when the toy opens.
/// </summary>
public partial class Breath
{
	public Transform scrittaTransizione;

	/// <summary>
	/// Flipped by ToggleMusica together with the sound.
	/// </summary>
	public bool outSprite;

	/// <summary>
	/// Plays the transition tipo backwards: the text shrinks away in a quarter second, eased by
	/// curvaTransizione.
	/// </summary>
	private void VaiIndietroTransizione(Transizione.TipoTransizione tipo)
	{
		scrittaTransizione.ScalaOverTime(Vector3.zero, curvaTransizione, 0f, 0.25f, transform);
	}
}
