using UnityEngine;

/// <summary>
/// Destroys its object lifeTime seconds after it was enabled; lifeTime can be shortened while it
/// runs.
/// </summary>
public class SelfDestructor : MonoBehaviour
{
	public float lifeTime = 1f;

	float tempoTrascorso;

	void OnEnable()
	{
		tempoTrascorso = 0f;
	}

	void Update()
	{
		tempoTrascorso += Time.deltaTime;
		if (tempoTrascorso >= lifeTime)
			Destroy(gameObject);
	}
}
