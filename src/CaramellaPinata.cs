using UnityEngine;
/// <summary>
/// Candy piece with mesh and material choices, a rigidbody and a transition.
/// </summary>
public class CaramellaPinata : MonoBehaviour
{
	[Header("Esplosione")]
	public float potenzaEsplosione;
	[Header("Transizione")]
	public Transizione transizione;
	public MeshFilter meshFilter;
	public Material[] materialiDisponibili;
	public Mesh[] meshDisponibili;
	public MeshRenderer meshRenderer;
	public Rigidbody myRigid;
	public void Colora()
	{
	}
	public void Appari(Vector3 posizione)
	{
	}
	public void Scompari()
	{
	}
}
