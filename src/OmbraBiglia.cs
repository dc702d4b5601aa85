using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

// Ombra Biglia
public class OmbraBiglia : MonoBehaviour
{
	public Transform target;
	public float coordinataPavimentoY;
	private Vector3 offset;

	private void Start()
	{
		offset = transform.position - target.position;
	}

	/// <summary>
	/// Unity runs LateUpdate after every Update in the frame, so this sees the target's position
	/// after it has moved this frame: the shadow keeps its offset under the marble, on the floor.
	/// </summary>
	private void LateUpdate()
	{
		transform.position = new Vector3(target.position.x + offset.x, coordinataPavimentoY, target.position.z + offset.z);
	}
}
