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
	/// <summary>
	/// Takes one of the meshes and one of the materials at random.
	/// </summary>
	public void Colora()
	{
		meshFilter.sharedMesh = meshDisponibili[Random.Range(0, meshDisponibili.Length)];
		meshRenderer.sharedMaterial = materialiDisponibili[Random.Range(0, materialiDisponibili.Length)];
	}
	/// <summary>
	/// Pops out at posizione and flies off in a random direction at potenzaEsplosione.
	/// </summary>
	public void Appari(Vector3 posizione)
	{
		transform.position = posizione;
		gameObject.SetActive(true);
		Colora();
		transizione.Appari();
		myRigid.isKinematic = false;
		myRigid.AddForce(Random.onUnitSphere * potenzaEsplosione, ForceMode.Impulse);
	}
	public void Scompari()
	{
		transizione.Scompari();
	}
	/// <summary>
	/// Pops out where it is.
	/// </summary>
	public void Spawna()
	{
		Appari(transform.position);
	}
	/// <summary>
	/// Goes away, ready to pop out again.
	/// </summary>
	public void Ricicla()
	{
		Scompari();
	}
}
