using UnityEngine;
using UnityEngine.UI;

public class PetaloMargherita : MonoBehaviour
{
	private void Start()
	{
		this.col = base.GetComponent<Collider2D>();
		this.rigid = base.GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// 2D trigger callback; it needs a Collider2D on this object or on the other one. The finger
	/// touching the petal plucks it: it falls with gravita and takes no more touches.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{
		this.col.enabled = false;
		this.rigid.gravityScale = this.gravita;
		this.gestoreMargherita.Strappa(this.indice);
	}

	private void Update()
	{
	}

	/// <summary>
	/// Index set per petal: its place in GestoreMargherita.petali, the petal hidden when it is plucked.
	/// </summary>
	public int indice;

	public GestoreMargherita gestoreMargherita;

	public float gravita;

	private Collider2D col;

	private Rigidbody2D rigid;
}
