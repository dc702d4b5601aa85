/*
 * Holds a Dimensioni value and a Vector3 and shows an inspector button that calls ImpostaGravita
 * in play mode.
 */
using UnityEngine;

public class GravitySetter : MonoBehaviour
{
	private void Start()
	{
	}

	public void ImpostaGravita()
	{
	}

	public Dimensioni dimensioni;

	public Vector3 vettoreGravita;

	[SerializeField]
	[ButtonInspector("ImpostaGravita", "Imposta Gravità", new object[]
	{
	})]
	[EnableInPlayMode]
	private bool inspector_bottone_14;
}
