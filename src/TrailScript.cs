/*
 * Gives each instance a random size on start by multiplying its current scale by a factor from 0.9
 * to 1.2.
 */
using System;
using UnityEngine;

public class TrailScript : MonoBehaviour
{
	private void Start()
	{
		base.transform.localScale *= UnityEngine.Random.Range(0.9f, 1.2f);
	}
}
