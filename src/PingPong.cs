using UnityEngine;

/// <summary>
/// Serves the first ball; every frame each CPU racket moves across toward the ball, at
/// velocitaCPU scaled by its difficoltaCPU.
/// </summary>
public class PingPong : MonoBehaviour
{
	public float velocitaCPU = 10f;

	private PallinaPingPong pallina;
	private Racchetta[] racchette;

	private void Start()
	{
		pallina = FindObjectOfType<PallinaPingPong>();
		racchette = FindObjectsOfType<Racchetta>();
		pallina.ResettaPallina();
	}

	private void Update()
	{
		foreach (Racchetta racchetta in racchette)
		{
			if (!racchetta.CPU) continue;
			Vector3 posizione = racchetta.transform.position;
			posizione.x = Mathf.MoveTowards(posizione.x, pallina.transform.position.x, velocitaCPU * racchetta.difficoltaCPU * Time.deltaTime);
			racchetta.transform.position = posizione;
		}
	}
}
