/*
 * Moves a plasma ball touch point with its finger and drives its ray. Initialisation or a press
 * marks it active and binds a touch; holding keeps it on the touch's world position, and going
 * back returns it to where Awake found it. Distruggi ends it.
 */
using UnityEngine;

public class ToccoPlasmaBall : MonoBehaviour
{
	public void Inizializza(ControllerPlasmaBall controller, Tocco tocco)
	{
		this.isAttivo = true;
		this.raggio.Inizializza(controller, this);
		this.toccoAssociato = tocco;
	}

	public void Aggiorna(float deltaTime)
	{
		this.raggio.Aggiorna(deltaTime);
	}

	public void Distruggi()
	{
		// Advancing the ray by 10 seconds before removing it lets it finish its update.
		this.raggio.Aggiorna(10f);
		this.raggio.Distruggi();
		// Only this component is destroyed; its GameObject stays.
		UnityEngine.Object.Destroy(this);
	}

	private void Awake()
	{
		this.posizioneRiposo = base.transform.position;
	}

	/// <summary>
	/// The finger pressing this touchable becomes its touch, which it follows until it goes back
	/// where it rested.
	/// </summary>
	public void onPress()
	{
		this.toccoAssociato = base.GetComponent<Touchable>().tocco;
		this.isAttivo = true;
	}

	public void onKeep()
	{
		base.transform.position = this.toccoAssociato.posizioneMondo;
	}

	public void onBack()
	{
		this.isAttivo = false;
		base.transform.position = this.posizioneRiposo;
	}

	private Vector3 posizioneRiposo;

	[HideInInspector]
	public Tocco toccoAssociato;

	public RaggioPlasma raggio;

	[ReadOnly]
	public bool isAttivo;
}
