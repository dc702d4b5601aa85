/*
 * When this object leaves every camera's view while it is being dragged, its rigidbody gets a unit
 * downward impulse applied one unit below its position.
 */
using UnityEngine;

public class TrancioTronco : MonoBehaviour
{
	public Rigidbody myRigidbody;
	public Draggable draggable;

	public void OnBecameInvisible()
	{
		if (this.draggable.IsDragged())
		{
			this.myRigidbody.AddForceAtPosition(Vector3.down, this.myRigidbody.transform.position + Vector3.down, ForceMode.Impulse);
		}
	}
}
