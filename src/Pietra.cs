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
}
