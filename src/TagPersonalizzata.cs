/*
 * Component attaching an int, a string and a direction to its object.
 */
using UnityEngine;

public class TagPersonalizzata : MonoBehaviour
{
	public enum Direzioni
	{
		Up,
		Down,
		Right,
		Left,
		Front,
		Back
	}

	public int valoreInt;

	public string valoreString;

	public Direzioni direzione;
}
