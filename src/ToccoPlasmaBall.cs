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
		// One update with a large step lets the ray finish before it is torn down; only this
		// component is destroyed, not its GameObject.
		this.raggio.Aggiorna(10f);
		this.raggio.Distruggi();
		UnityEngine.Object.Destroy(this);
	}

	[HideInInspector]
	public Tocco toccoAssociato;

	public RaggioPlasma raggio;

	[ReadOnly]
	public bool isAttivo;
}
