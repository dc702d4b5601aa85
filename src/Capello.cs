using UnityEngine;

public class Capello : MonoBehaviour
{
	public DynamicBone dynamicBone;
	public SkinnedMeshRenderer meshRenderer;
	public Material materialeCapello;
	public Material materialeCapelloTrasparente;
	public Material materialeCapelloTagliato;
	public Material materialeCapelloDaTagliare;
	public ParticleSystem particellaCapelli;
	public ControllerForbici controller;
	public bool tagliato;
	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_13;
	[ButtonInspector]
	[SerializeField]
	private bool inspector_bottone_20;
	/// <summary>
	/// Shows the strand as transparent and starts its sound; Taglia stops that sound.
	/// </summary>
	private void PrendiDito()
	{
		meshRenderer.material = materialeCapelloTrasparente;
		// GetComponentInChildren also searches this object itself.
		AudioSource suono = GetComponentInChildren<AudioSource>();
		if (suono)
		{
			suono.Play();
		}
	}
	/// <summary>
	/// A strand not cut yet that lies ahead of the scissors (to their left, where they move) shows
	/// as the next to cut.
	/// </summary>
	public void ControllaDistanza()
	{
		if (!tagliato && transform.position.x < controller.forbici.position.x)
			meshRenderer.material = materialeCapelloDaTagliare;
	}
	public void Resetta()
	{
		tagliato = false;
		meshRenderer.material = materialeCapello;
	}
	public void Taglia()
	{
		AudioSource suono = GetComponentInChildren<AudioSource>();
		if (suono)
		{
			suono.Stop();
		}
		meshRenderer.material = materialeCapelloTagliato;
		tagliato = true;
	}
	public void OnTriggerEnter(Collider collider)
	{
		if (collider.name == "Palla")
		{
			// A ball level with or right of the parent pushes the bone by +3.5, otherwise by -3.5.
			dynamicBone.SetForce(collider.transform.position.x >= base.transform.parent.position.x ? 3.5f : (-3.5f));
		}
		// The closing scissors' collider cuts the strand it reaches.
		else if (collider.gameObject == controller.colliderForbice)
		{
			Taglia();
		}
	}
}
