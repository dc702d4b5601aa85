using UnityEngine;

public class LuceFiammiferi : MonoBehaviour
{
	public Material materiale;

	public Vector3 posizione;

	public float intensita;

	public float raggio;

	public void AssegnaVariabili()
	{
	}

	private void Update()
	{
	}

	public void AssegnaPosizione()
	{
	}
}
