using UnityEngine;

public class PietraSkimming : MonoBehaviour
{
	public void MettiMaterialOpaque()
	{
		meshRenderer.material = materialeNormale;
	}

	/// <summary>
	/// The stone sinks: it takes the sunken, see-through material.
	/// </summary>
	public void MettiMaterialTransparent()
	{
		meshRenderer.material = materialeInabissato;
	}

	public Material materialeNormale;

	public Material materialeInabissato;

	/// <summary>
	/// Threshold coordinate used for the material swap; the normal and sunken materials are set
	/// separately.
	/// </summary>
	public float coordinataPerCambiareMateriale;

	public MeshRenderer meshRenderer;
}
