using CalveNor.Antistress.Models;
using UnityEngine;

public class OverlayQuietPack : MonoBehaviour
{
	/// <summary>
	/// Editor-only scene drawing, no effect in builds.
	/// </summary>
	private void OnDrawGizmos()
	{
	}

	/// <summary>
	/// Covers the quiet pack's toys until the player owns the pack.
	/// </summary>
	private void Update()
	{
		if (AntistressUser.instance.hasQuietPack)
			gameObject.SetActive(false);
	}
}
