using UnityEngine;

/// <summary>
/// A star over the music box: it turns a step with every note played.
/// </summary>
public class StellaCarillon : MonoBehaviour
{
	public float angoloPerNota = 30f;

	public void Gira()
	{
		transform.Rotate(0f, 0f, angoloPerNota);
	}
}
