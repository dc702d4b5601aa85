/*
 * Rebuilds the MeshFilter's mesh in edit mode from a stored copy of the original. It then mirrors
 * the vertices along the chosen axes, and can flip the normals and triangle winding as well.
 * AggiornaMesh restores vertices, triangles, normals, UVs and tangents from meshOriginale before
 * applying the flags, so repeated updates never stack flips. FlipCompleto sets all four flags and
 * Reset clears them, and both then rebuild the mesh.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[ExecuteInEditMode]
public class FlipMesh : MonoBehaviour
{
	public Mesh meshOriginale;

	[SerializeField]
	private bool inspector_bottone_18;

	public bool flipX;

	public bool flipY;

	public bool flipZ;

	public bool flipNormals;

	[SerializeField]
	private bool inspector_bottone_27;

	private MeshFilter meshFilter;

	private Mesh mesh;

	public void FlipCompleto()
	{
		this.flipX = true;
		this.flipY = true;
		this.flipZ = true;
		this.flipNormals = true;
		this.AggiornaMesh();
	}

	private void Flip()
	{
		Vector3[] vertici = this.mesh.vertices;
		int numeroVertici = vertici.Length;
		Vector3 v = new Vector3(0f, 0f, 0f);
		for (int i = 0; i < numeroVertici; i++)
		{
			v = vertici[i];
			v = new Vector3(v.x, v.y, v.z);
			if (this.flipX)
			{
				// Each flag negates one coordinate. With flipX and flipZ set, (1, 2, 3) becomes
				// (-1, 2, -3).
				v = new Vector3(v.x * -1f, v.y, v.z);
			}
			if (this.flipY)
			{
				v = new Vector3(v.x, v.y * -1f, v.z);
			}
			if (this.flipZ)
			{
				v = new Vector3(v.x, v.y, v.z * -1f);
			}
			vertici[i] = v;
		}
		this.mesh.vertices = vertici;
		// Bounds are recalculated because the vertices have moved.
		this.mesh.RecalculateBounds();
	}

	private void FlipNormals()
	{
		Vector3[] normals = this.mesh.normals;
		for (int i = 0; i < this.mesh.normals.Length; i++)
		{
			// Turning the normals around alone would not change which side faces are drawn from,
			// so the winding is also reversed below.
			normals[i] *= -1f;
		}
		this.mesh.normals = normals;
		for (int j = 0; j < this.mesh.subMeshCount; j++)
		{
			int[] triangles = this.mesh.GetTriangles(j);
			for (int k = 0; k < triangles.Length / 3; k++)
			{
				// Swapping the second and third index reverses each triangle's winding, for
				// example (0, 1, 2) becomes (0, 2, 1).
				int indiceScambiato = triangles[k * 3 + 1];
				triangles[k * 3 + 1] = triangles[k * 3 + 2];
				triangles[k * 3 + 2] = indiceScambiato;
			}
			this.mesh.SetTriangles(triangles, j);
		}
	}

	private void Reset()
	{
		// If no original is set, this takes the cached mesh. When that is also null, AggiornaMesh
		// creates a copy of the filter's mesh.
		if (this.meshOriginale == null)
		{
			this.meshOriginale = this.mesh;
		}
		this.EliminaScript();
	}

	private void EliminaScript()
	{
		this.flipX = false;
		this.flipY = false;
		this.flipZ = false;
		this.flipNormals = false;
		this.AggiornaMesh();
	}

	private void AggiornaMesh()
	{
		this.meshFilter = base.gameObject.GetComponent<MeshFilter>();
		this.mesh = this.meshFilter.mesh;
		if (this.meshOriginale == null)
		{
			this.meshOriginale = Object.Instantiate<Mesh>(this.mesh);
		}
		// Restoring from the original first means flipping X twice still gives a single mirror,
		// not the unflipped mesh.
		this.mesh.vertices = this.meshOriginale.vertices;
		this.mesh.triangles = this.meshOriginale.triangles;
		this.mesh.normals = this.meshOriginale.normals;
		this.mesh.uv = this.meshOriginale.uv;
		this.mesh.tangents = this.meshOriginale.tangents;
		this.Flip();
		if (this.flipNormals)
		{
			this.FlipNormals();
		}
	}
}
