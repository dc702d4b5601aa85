using UnityEngine;

/// <summary>
/// The matches' light: its position, intensity and range are passed every frame to the material that
/// draws the lit room.
/// </summary>
public class LuceFiammiferi : MonoBehaviour
{
	public Light luceFiammifero;

	public Material materiale;

	public Vector3 posizione;

	public float intensita;

	public float raggio;

	public void AssegnaVariabili()
	{
		intensita = luceFiammifero.intensity;
		raggio = luceFiammifero.range;
		materiale.SetFloat("_Intensita", intensita);
		materiale.SetFloat("_Raggio", raggio);
	}

	private void Update()
	{
		AssegnaPosizione();
		AssegnaVariabili();
	}

	public void AssegnaPosizione()
	{
		posizione = luceFiammifero.transform.position;
		materiale.SetVector("_Posizione", posizione);
	}
}
