using UnityEngine;

/// <summary>
/// A disc of the tower puzzle: its size number (1 the smallest) and its position on its peg, from
/// the bottom; 20 marks a disc on no peg.
/// </summary>
public class DiscoHanoi : MonoBehaviour
{
	public int numeroDisco;
	public int numeroPosizione = 20;

	/// <summary>
	/// A disc just made is on no peg yet.
	/// </summary>
	public void Spawnato()
	{
		numeroPosizione = 20;
	}
}
