/*
 * Applies one of the serialized slime presets to the mesh's material and to the MeshDeformer's
 * force and spring settings, once at start and again each time CambiaSlime is called.
 */
using UnityEngine;

using System;
using System.Runtime.CompilerServices;
using Unity.Collections.LowLevel.Unsafe;

public class Slime : MonoBehaviour {
	public MeshDeformer scriptMeshDeformer;
	public MeshDeformerInput scriptMeshDeformerInput;
	
	public MeshRenderer meshRenderer;

	[System.Serializable]
	public class MaterialeSlime {
		public Material materiale;
		[Space]
		public float force;
		public float forceOffset;
		[Space]
		public float springForce;
		public float damping;
		public Color coloreSfondo;
	}
	public MaterialeSlime[] materiali;

	/// <summary>
	/// 0 leaves the current setup untouched; 1 and 2 select materiali[0] and materiali[1], so the
	/// array needs an entry for each value used.
	/// </summary>
	[Range(0,2)] public int numeroSlime;

	[Header("Input")]
	public Camera telecamera;

	private void Start() {
		CambiaSlime();
	}

	public void CambiaSlime () {
		if (numeroSlime != 0) {
			meshRenderer.material = materiali[numeroSlime - 1].materiale;

			scriptMeshDeformer.force = materiali[numeroSlime - 1].force;
			scriptMeshDeformer.forceOffset = materiali[numeroSlime - 1].forceOffset;

			scriptMeshDeformer.springForce = materiali[numeroSlime - 1].springForce;
			scriptMeshDeformer.damping = materiali[numeroSlime - 1].damping;
		}
	}
}
