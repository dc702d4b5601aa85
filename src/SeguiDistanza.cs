/*
 * Holds a public Transform, a float speed setting and a private Transform reference.
 */
using UnityEngine;

public class SeguiDistanza : MonoBehaviour
{
	// Fields
	public Transform figlio;
	public float velocita;
	private Transform trans;
}
