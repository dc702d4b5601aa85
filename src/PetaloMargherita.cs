using UnityEngine;
using UnityEngine.UI;

public class PetaloMargherita : MonoBehaviour
{
	private void Start()
	{
	}

	/// <summary>
	/// 2D trigger callback; it needs a Collider2D on this object or on the other one.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Index set per petal; its meaning is decided by GestoreMargherita.
	/// </summary>
	public int indice;

	public GestoreMargherita gestoreMargherita;

	public float gravita;

	private Collider2D col;

	private Rigidbody2D rigid;
}
