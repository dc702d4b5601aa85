using UnityEngine;
using System.Collections;

public class SoundFirefly : MonoBehaviour
{
	public ParticleSystem particelle;
	public ParticleSystem particelle_1;
	public ParticleSystem particelle_2;
	/// <summary>
	/// Cell in the controller's fireflies grid. Inizializza receives it as separate x and y ints.
	/// </summary>
	public Vector2Int posizione;
	public GameObject cerchio;
	private SoundFirefliesController controller;
	/// <summary>
	/// ParticleSystem.MainModule is a struct that forwards to its particle system. Cache it once,
	/// then write through it to change that system's settings.
	/// </summary>
	private ParticleSystem.MainModule mainParticelleUno;
	private ParticleSystem.MainModule mainParticelleDue;
	private bool isSuonandoDirettamente;

	public void PrendiReferences()
	{
		mainParticelleUno = particelle_1.main;
		mainParticelleDue = particelle_2.main;
	}

	public void Colora(Color colore)
	{
		mainParticelleUno.startColor = colore;
		mainParticelleDue.startColor = colore;
	}

	/// <summary>
	/// Receives its owning controller and its grid coordinates. The private controller field has no
	/// other setter here, so this must run before anything that uses the controller.
	/// </summary>
	public void Inizializza(SoundFirefliesController controller, int posizioneX, int posizioneY)
	{
		this.controller = controller;
		posizione = new Vector2Int(posizioneX, posizioneY);
		PrendiReferences();
	}

	/// <summary>
	/// Touch-enter handler that receives a Tocco.
	/// </summary>
	public void OnEnter(Tocco tocco)
	{
		controller.Toccato(this);
	}

	/// <summary>
	/// Public IEnumerator, so a caller has to start it with StartCoroutine for it to run.
	/// </summary>
	public IEnumerator EsplodiDirettamente()
	{
		// The touched firefly bursts, then the burst spreads ring by ring to the grid's edges.
		isSuonandoDirettamente = true;
		cerchio.SetActive(true);
		particelle.Play();
		SoundFirefly[] anello;
		for (int i = 1; (anello = controller.PrendiCerchio(this, i)).Length > 0; i++)
		{
			yield return new WaitForSeconds(controller.tempoTraNote);
			anello.EsplodiCatena(i);
		}
		cerchio.SetActive(false);
		isSuonandoDirettamente = false;
	}

	/// <summary>
	/// Same name and int argument as the array extension EsplodiCatena(cerchio).
	/// </summary>
	/// <summary>
	/// Reached by a burst cerchio rings away: glows, fewer sparks the farther the ring.
	/// </summary>
	public void EsplodiCatena(int cerchio)
	{
		if (isSuonandoDirettamente) return;
		particelle_1.Emit(Mathf.Max(1, 10 / cerchio));
		particelle_2.Play();
	}
}
