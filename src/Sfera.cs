/*
 * Serializable sphere given by a center point and a radius.
 */
using System;
using UnityEngine;

[Serializable]
public class Sfera
{
	public Vector3 origineSfera;

	public float raggioSfera;
}
