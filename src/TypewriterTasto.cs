/*
 * Drives one typewriter key. Unless the controller refuses, OnPress reports the key to
 * ControllerTypewriter, disables both colliders, squashes the key to half height and changes the
 * label's size and depth; OnRelease restores them. ImpostaTasto picks the mesh and resting
 * position for the key's row from meshTasti and posizioni according to tipoTasto.
 */
using UnityEngine;

public class TypewriterTasto : MonoBehaviour
{
	public TypewriterTasto.TipoTasto tipoTasto;
	public bool isShift;
	[EnableIf("IsLettera")]
	public string lettera;
	public Transform tastoTransform;
	public ControllerTypewriter controller;
	public SphereCollider colliderSfera;
	public BoxCollider colliderBox;
	public TextMesh scritta;
	public MeshFilter mesh;
	public Mesh[] meshTasti;
	public Transform[] posizioni;
	private Tween tweenInclinazione;
	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_13;

	public void OnPress()
	{
		// The controller is asked before anything changes, so a refused press leaves the colliders
		// and the shape as they were.
		if (controller.CantPress())
        {
			return;
        }
		controller.PremutoTasto(this);
		this.colliderBox.enabled = false;
		this.colliderSfera.enabled = false;
		this.tastoTransform.localScale = new Vector3(1f, 0.5f, 1f);
		if (!this.isShift)
		{
			// Shift keys and other keys use different label sizes: 147 against 110 while pressed
			// and 145 against 88 when released, while offsetZ drops from 0.36 to 0.237 during the
			// press.
			this.scritta.fontSize = 147;
		}
		else
		{
			this.scritta.fontSize = 110;
		}
		this.scritta.offsetZ = 0.237f;
	}

	public void OnRelease()
	{
		this.colliderBox.enabled = true;
		this.colliderSfera.enabled = true;
		this.tastoTransform.localScale = Vector3.one;
		if (!this.isShift)
		{
			this.scritta.fontSize = 145;
		}
		else
		{
			this.scritta.fontSize = 88;
		}
		this.scritta.offsetZ = 0.36f;
	}

	public void ImpostaTasto()
	{
		// Each TipoTasto uses the array entry matching its ordinal, from Alto at 0 to
		// BarraSpaziatrice at 4, so meshTasti and posizioni need five entries each.
		switch (this.tipoTasto)
		{
		case TypewriterTasto.TipoTasto.Alto:
			this.mesh.mesh = this.meshTasti[0];
			this.tastoTransform.localPosition = this.posizioni[0].localPosition;
			break;
		case TypewriterTasto.TipoTasto.MedioAlto:
			this.mesh.mesh = this.meshTasti[1];
			this.tastoTransform.localPosition = this.posizioni[1].localPosition;
			break;
		case TypewriterTasto.TipoTasto.MedioBasso:
			this.mesh.mesh = this.meshTasti[2];
			this.tastoTransform.localPosition = this.posizioni[2].localPosition;
			break;
		case TypewriterTasto.TipoTasto.Basso:
			this.mesh.mesh = this.meshTasti[3];
			this.tastoTransform.localPosition = this.posizioni[3].localPosition;
			break;
		case TypewriterTasto.TipoTasto.BarraSpaziatrice:
			this.mesh.mesh = this.meshTasti[4];
			this.tastoTransform.localPosition = this.posizioni[4].localPosition;
			break;
		}
	}

	public enum TipoTasto
	{
		Alto,
		MedioAlto,
		MedioBasso,
		Basso,
		BarraSpaziatrice
	}
}
