/*
 * Component exposing a maximum speed and a Rigidbody for FixedUpdate, Unity's fixed physics step.
 */
using UnityEngine;

public class LimitSpeed : MonoBehaviour
{
	public float maxSpeed;

	public Rigidbody rigid;

	private void Reset()
	{
	}

	private void FixedUpdate()
	{
	}
}
