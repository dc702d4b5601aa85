using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One side of the simple dimple board: the bubbles under it, which the board flips together.
/// </summary>
public class ContenitoreSimpleDimple : MonoBehaviour
{
	public List<BollaSimpleDimple> tutteLeBolle = new List<BollaSimpleDimple>();

	private void Awake()
	{
		this.tutteLeBolle.AddRange(base.GetComponentsInChildren<BollaSimpleDimple>());
	}
}
