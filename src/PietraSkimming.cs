using UnityEngine;

public class PietraSkimming : MonoBehaviour
{
	public void MettiMaterialOpaque()
	{
	}

	public void MettiMaterialTransparent()
	{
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
