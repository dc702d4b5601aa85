/*
 * Lets one call burst every firefly of a ring returned by PrendiCerchio.
 */
using UnityEngine;

public static class SoundFireflyExtensionMethod
{
	public static void EsplodiCatena(this SoundFirefly[] fireflies, int cerchio)
	{
		foreach (SoundFirefly firefly in fireflies) firefly.EsplodiCatena(cerchio);
	}
}
