using UnityEngine;
using UnityEngine.SceneManagement;

public class PezzoCuoreSpezzato : MonoBehaviour
{
	/// <summary>
	/// Disabilita and Abilita are a paired toggle for the same piece.
	/// </summary>
	public void Disabilita()
	{
	}

	public void Abilita()
	{
	}

	public Rigidbody rigid;

	public Draggable draggable;

	public Touchable touchable;

	public MeshCollider meshCollider;

	public MeshRenderer meshRenderer;
}
