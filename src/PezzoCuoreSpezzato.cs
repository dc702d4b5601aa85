using UnityEngine;
using UnityEngine.SceneManagement;

public class PezzoCuoreSpezzato : MonoBehaviour
{
	/// <summary>
	/// Disabilita and Abilita are a paired toggle for the same piece: it stops and starts following
	/// the finger.
	/// </summary>
	public void Disabilita()
	{
		draggable.enabled = false;
	}

	public void Abilita()
	{
		draggable.enabled = true;
	}

	public Rigidbody rigid;

	public Draggable draggable;

	public Touchable touchable;

	public MeshCollider meshCollider;

	public MeshRenderer meshRenderer;
}
