using UnityEngine;

/// <summary>
/// A point of a drawn trail: where, when it was drawn (Time.time), and its age from 1 (new) to 0.
/// </summary>
public struct PositionAgeData
{
	public Vector3 posizione;
	public float timeStamp;
	public float age;
}
