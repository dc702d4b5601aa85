using DG.Tweening;
using UnityEngine;

/// <summary>
/// Holds a shredder paper sheet's rest pose and materials so it can be tweened back and retextured.
/// </summary>
public class FoglioShredder : MonoBehaviour
{
	public DynamicBone dynamicBone;

	public SkinnedMeshRenderer meshRenderer;

	public Material[] materialiTexture;

	public bool appoggiato;

	public bool inserito;

	/// <summary>Set while the sheet is being carried.</summary>
	[HideInInspector]
	public bool movimento;

	/// <summary>Set once AvviaFoglio has started the sheet.</summary>
	[HideInInspector]
	public bool avviato;

	[HideInInspector]
	public Vector3 posizioneIniziale;

	[HideInInspector]
	public Quaternion rotazioneIniziale;

	[HideInInspector]
	public DG.Tweening.Tween tweenMovimento;

	[HideInInspector]
	public DG.Tweening.Tween tweenRotazione;

	public void Inizializza()
	{
		// Position is stored in world space but rotation in local space; restoring must use the
		// same spaces.
		this.posizioneIniziale = base.transform.position;
		this.rotazioneIniziale = base.transform.localRotation;
		this.meshRenderer = base.GetComponentInChildren<SkinnedMeshRenderer>();
		this.materialiTexture = this.meshRenderer.materials;
	}

	private void Start()
	{
		// Only initialises when no renderer was assigned, so a sheet prepared earlier keeps its
		// stored pose.
		if (this.meshRenderer == null)
		{
			this.Inizializza();
		}
	}

	/// <summary>
	/// Starts the sheet: its pose and materials are taken where it is now.
	/// </summary>
	public void AvviaFoglio()
	{
		this.Inizializza();
		this.avviato = true;
	}

	/// <summary>
	/// The paper flaps (its dynamic bones run) only while it is carried.
	/// </summary>
	private void Update()
	{
		if (this.avviato && this.dynamicBone != null)
		{
			this.dynamicBone.enabled = this.movimento;
		}
	}
}
