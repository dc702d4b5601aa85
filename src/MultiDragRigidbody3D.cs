using System.Collections;
using UnityEngine;

public class MultiDragRigidbody3D : MonoBehaviour
{
	public int maxTouch;
	public LayerMask layerMask;
	public float distance;
	public float dampingRatio;
	public float frequency;
	public float linearDrag;
	public float angularDrag;
	public bool centerOfMass;
	private SpringJoint[] springJoints;
	private Camera teleCamera; 
	// Start is called before the first frame update
	void Start()
	{
		springJoints = new SpringJoint[maxTouch];
		teleCamera = Camera.main;
	}

	// Update is called once per frame
	void Update()
	{
#if UNITY_ANDROID && !UNITY_EDITOR
	// Handle single-touch input.
	for (int i = 0; i < Input.touchCount; ++i)
	{
		if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Moved)
		{
			if(Input.GetTouch(i).fingerId >= springJoints.Length || springJoints[Input.GetTouch(i).fingerId] != null) continue;
			Vector3 originalScreenTargetPosition = Camera.main.ScreenToWorldPoint(new Vector2(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y));

			RaycastHit hit;
			if (Physics.Raycast(originalScreenTargetPosition, Camera.main.transform.forward, out hit, 50.0f, layerMask.value))
			{			
				for(int j = i ; j <= i; j++)
				{
					if (Input.GetTouch(j).phase == TouchPhase.Began || Input.GetTouch(j).phase == TouchPhase.Moved)
					{
						if(springJoints[Input.GetTouch(j).fingerId] != null) continue;
						Rigidbody body = hit.transform.GetComponent<Rigidbody>();
						if (centerOfMass)
							body.centerOfMass = Vector3.zero;
						body.sleepThreshold = 0.0f;

						springJoints[Input.GetTouch(j).fingerId] = hit.transform.gameObject.AddComponent<SpringJoint>();
						springJoints[Input.GetTouch(j).fingerId].autoConfigureConnectedAnchor = false;
						springJoints[Input.GetTouch(j).fingerId].connectedAnchor = Vector3.zero;
						springJoints[Input.GetTouch(j).fingerId].maxDistance = distance;
						springJoints[Input.GetTouch(j).fingerId].spring = dampingRatio;
						springJoints[Input.GetTouch(j).fingerId].damper = frequency;
						StartCoroutine(DragObject(Input.GetTouch(j).fingerId, Camera.main.WorldToScreenPoint(hit.transform.position).z));
						body.drag = linearDrag;
						body.angularDrag = angularDrag;
					}
				}
				break;
			}
		}
	}
#endif
	// Mouse support.
	if (Input.GetMouseButtonDown(0))
	{
		if(springJoints[0] != null) return;
		// Look for a touch that is over the cube we want to drag.
		Vector3 originalScreenTargetPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(originalScreenTargetPosition, Camera.main.transform.forward, out hit, 50.0f, layerMask.value))
		{
			Debug.Log(hit.collider.gameObject.name);
			Rigidbody body = hit.transform.GetComponent<Rigidbody>();
			if (centerOfMass)
				body.centerOfMass = Vector3.zero;
			body.sleepThreshold = 0.0f;

			springJoints[0] = hit.transform.gameObject.AddComponent<SpringJoint>();
			springJoints[0].autoConfigureConnectedAnchor = false;
			springJoints[0].connectedAnchor = Vector3.zero;
			springJoints[0].maxDistance = distance;
			springJoints[0].spring = dampingRatio;
			springJoints[0].damper = frequency;
	
			StartCoroutine(DragObject(0, 1.0f));
			body.drag = linearDrag;
			body.angularDrag = angularDrag;
		}
	}
	#if UNITY_STANDALONE_WIN
	// Teletrasporto oggetti
	if(Input.GetMouseButtonUp(1) && Camera.allCamerasCount > 1)
	{
		Vector3 originalScreenTargetPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(originalScreenTargetPosition, Camera.main.transform.forward, out hit, 50.0f, layerMask.value))
		{
			Debug.Log(hit.collider.gameObject.name);
			Vector3 newPosition = teleCamera.ScreenToWorldPoint(Input.mousePosition);
			hit.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y, newPosition.z + 1.5f);
		}
	}
	#endif
}

	IEnumerator DragObject(int Id, float length)
	{
		float oldDrag = springJoints[Id].GetComponent<Rigidbody>().drag;
		float oldAngularDrag = springJoints[Id].GetComponent<Rigidbody>().angularDrag;
		springJoints[Id].GetComponent<Rigidbody>().drag = linearDrag;
		springJoints[Id].GetComponent<Rigidbody>().angularDrag = angularDrag;
		float oldDistance = springJoints[Id].maxDistance;
		springJoints[Id].maxDistance = 0;
#if UNITY_ANDROID && !UNITY_EDITOR
		Touch touch;
		while (TryGetTouchById(Id, out touch) && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
		{
			Debug.Log("Ciao:" + Id + ": " + springJoints[Id].gameObject.name + ".  Touch: " + touch);
			// converti coordinate
			Vector3 screenPoint = touch.position;
			screenPoint.z = length; // distance of the plane from the camera
			springJoints[Id].connectedAnchor = Camera.main.ScreenToWorldPoint(screenPoint);
			yield return null;
		}
#else
		while (Input.GetMouseButton(0))
		{
			// converti coordinate
			Vector3 originalScreenTargetPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			originalScreenTargetPosition.z = springJoints[Id].transform.position.z;
			springJoints[Id].connectedAnchor = originalScreenTargetPosition;

			yield return null;
		}
#endif
		springJoints[Id].GetComponent<Rigidbody>().velocity = 0.0f * springJoints[Id].GetComponent<Rigidbody>().velocity;
		springJoints[Id].GetComponent<Rigidbody>().angularVelocity = 1.0f * springJoints[Id].GetComponent<Rigidbody>().angularVelocity;
		springJoints[Id].GetComponent<Rigidbody>().drag = oldDrag;
		springJoints[Id].GetComponent<Rigidbody>().angularDrag = oldAngularDrag;
		springJoints[Id].maxDistance = oldDistance;
		Destroy(springJoints[Id]);
	}

	private bool TryGetTouchById(int id, out Touch touch)
	{
		for (int k = 0; k < Input.touchCount; k++)
		{
			touch = Input.GetTouch(k);
			if (touch.fingerId == id) return true;
		}
		touch = default(Touch);
		return false;
	}
}
