/*
 * Keeps a Y coordinate and a local position. LateUpdate runs no statements.
 */
using UnityEngine;

public class OmbraPallone : MonoBehaviour
{
	public float coordinataY;

	public Vector3 posizioneLocale;

	private void LateUpdate()
	{
	}
}
