using UnityEngine;

public class MuoviVelocita : MonoBehaviour
{
	public Vector3 velocita;
	public float tempo;
	private Vector3 _startPosition;

	// Use this for initialization
	void Start()
	{
		_startPosition = transform.position;
	}

	// Update is called once per frame
	void Update()
	{
		// The step is velocita * tempo every frame with no deltaTime, so speed depends on frame
		// rate.
		transform.position += velocita * tempo;
	}
}
