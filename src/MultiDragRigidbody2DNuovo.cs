using System.Collections;
using UnityEngine;

public class MultiDragRigidbody2DNuovo : MonoBehaviour
{
	[Range(1, 10)]
	public int maxTouch;
	public LayerMask layerMask;
	public float lunghezzaRaycast;
	[Space]
	public float distance;
	public float dampingRatio;
	public float frequency;
	public float linearDrag;
	public float angularDrag;
	public bool centerOfMass;
	[Header("Forza valori drag")]
	public bool forzaValoriDrag;
	[EnableIf("forzaValoriDrag")]
	public float dragNormale;
	[EnableIf("forzaValoriDrag")]
	public float angularDragNormale;
	private SpringJoint2D[] springJoints;
	private Camera teleCamera;
	// Start is called before the first frame update
	void Start()
	{
		springJoints = new SpringJoint2D[maxTouch];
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

			RaycastHit2D hit = Physics2D.Raycast(originalScreenTargetPosition, Camera.main.transform.forward, 50f, layerMask.value);
			if (hit.collider != null)
			{			
				for(int j = i ; j <= i; j++)
				{
					if (Input.GetTouch(j).phase == TouchPhase.Began || Input.GetTouch(j).phase == TouchPhase.Moved)
					{
						if(springJoints[Input.GetTouch(j).fingerId] != null) continue;
						Rigidbody2D body = hit.transform.GetComponent<Rigidbody2D>();
						if(forzaValoriDrag)
						{
							body.drag = dragNormale;
							body.angularDrag = angularDragNormale;
						}

						if (centerOfMass)
							body.centerOfMass = Vector2.zero;
						body.sleepMode = RigidbodySleepMode2D.NeverSleep;

						springJoints[Input.GetTouch(j).fingerId] = hit.transform.gameObject.AddComponent<SpringJoint2D>();
						springJoints[Input.GetTouch(j).fingerId].autoConfigureDistance = false;
						springJoints[Input.GetTouch(j).fingerId].distance = distance;
						springJoints[Input.GetTouch(j).fingerId].dampingRatio = dampingRatio;
						springJoints[Input.GetTouch(j).fingerId].frequency = frequency;
						StartCoroutine(DragObject(Input.GetTouch(j).fingerId, Input.GetTouch(j).radiusVariance));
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
		RaycastHit2D hit = Physics2D.Raycast(originalScreenTargetPosition, Camera.main.transform.forward, lunghezzaRaycast, layerMask.value);
		if(hit.collider != null)
		{
			Debug.Log(hit.collider.gameObject.name);
			Rigidbody2D body = hit.transform.GetComponent<Rigidbody2D>();
			if(forzaValoriDrag)
			{
				body.drag = dragNormale;
				body.angularDrag = angularDragNormale;
			}
			if (centerOfMass)
				body.centerOfMass = Vector2.zero;
			body.sleepMode = RigidbodySleepMode2D.NeverSleep;

			springJoints[0] = hit.transform.gameObject.AddComponent<SpringJoint2D>();
			springJoints[0].autoConfigureDistance = false;
			springJoints[0].distance = distance;
			springJoints[0].dampingRatio = dampingRatio;
			springJoints[0].frequency = frequency;
			StartCoroutine(DragObject(0, 1.0f));
		}
	}
	#if UNITY_STANDALONE_WIN
	// Teletrasporto oggetti
	if(Input.GetMouseButtonUp(1) && Camera.allCamerasCount > 1)
	{
		Vector3 originalScreenTargetPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		RaycastHit2D hit = Physics2D.Raycast(originalScreenTargetPosition, Camera.main.transform.forward, lunghezzaRaycast, layerMask.value);
		if(hit.collider != null)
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
		float oldDrag = springJoints[Id].attachedRigidbody.drag;
		float oldAngularDrag = springJoints[Id].attachedRigidbody.angularDrag;
		springJoints[Id].attachedRigidbody.drag = linearDrag;
		springJoints[Id].attachedRigidbody.angularDrag = angularDrag;
		float oldDistance = springJoints[Id].distance;
		springJoints[Id].distance = 0;

#if UNITY_ANDROID && !UNITY_EDITOR
		// ANDROID
		Touch touch;
		while (TrovaTouch(Id, out touch) && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
		{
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
		Collider2D collider = springJoints[Id].GetComponent<Collider2D>();
		if(collider)
		springJoints[Id].attachedRigidbody.velocity = 0.0f * springJoints[Id].attachedRigidbody.velocity;
		springJoints[Id].attachedRigidbody.angularVelocity = 1.0f * springJoints[Id].attachedRigidbody.angularVelocity;

		springJoints[Id].attachedRigidbody.drag = oldDrag;
		springJoints[Id].attachedRigidbody.angularDrag = oldAngularDrag;
		springJoints[Id].distance = oldDistance;
		Destroy(springJoints[Id]);
	}

	private bool TrovaTouch(int fingerId, out Touch touch)
	{
		for (int k = 0; k < Input.touchCount; k++)
		{
			touch = Input.GetTouch(k);
			if (touch.fingerId == fingerId) return true;
		}
		touch = default(Touch);
		return false;
	}
}
