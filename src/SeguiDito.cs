/*
 * Component whose only setting is a TrailRenderer reference assigned in the inspector.
 */
using UnityEngine;

public class SeguiDito : MonoBehaviour
{
	// Fields
	public TrailRenderer trail;
}
