using System.Runtime.InteropServices;
using UnityEngine;

public class Pietra : MonoBehaviour
{
	/// <summary>
	/// Through [Optional], callers may omit creatore, which then arrives as null.
	/// </summary>
	public void CreaSasso(int numSasso, [Optional] SassiZen creatore)
	{
	}

	public Rigidbody myRigid;

	public int tipoPietra;

	public SassiZen controllerSassi;

	public Touchable scriptTocco;

	public MeshFilter meshFilter;

	public MeshCollider meshCollider;

	/// <summary>
	/// The collider that finds the stones stacked on this one, on while it is held.
	/// </summary>
	public Collider raggiungitoreFigliCollider;

	/// <summary>
	/// Set while the stone is held.
	/// </summary>
	public bool isPreso;

	/// <summary>
	/// The stone takes the look of mesh number indice: its type, told to its material through a
	/// property block.
	/// </summary>
	public void AssegnaMeshInMaterialBlock(int indice)
	{
		tipoPietra = indice;
		MaterialPropertyBlock blocco = new MaterialPropertyBlock();
		blocco.SetFloat("_TipoPietra", indice);
		GetComponent<Renderer>().SetPropertyBlock(blocco);
	}
}
