/*
 * Orbits with drags: horizontal turns asseY around world Y, vertical turns asseX around its own X
 * axis.
 */
using UnityEngine;
public class CameraOrbit : MonoBehaviour
{
	public Transform asseY;
	public Transform asseX;
	public float velocitaRotazioneY;
	public float velocitaRotazioneX;
	private float ratio;
	private void Start()
	{
	}
	public void Gira(Tocco tocco)
	{
		asseY.Rotate(0f, tocco.deltaPosizioneSchermo.x * velocitaRotazioneY, 0f, Space.World);
		asseX.Rotate((0f - tocco.deltaPosizioneSchermo.y) * velocitaRotazioneX, 0f, 0f, Space.Self);
	}
}
