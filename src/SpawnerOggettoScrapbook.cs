using UnityEngine;

public class SpawnerOggettoScrapbook : MonoBehaviour
{
	public ControllerScrapbook controllerScrapbook;
	public GameObject prefabOggettoDaSpawnare;
	public Transform contenitoreOggetti;
	/// <summary>
	/// Private per-spawner flag. Nothing here resets it, so any reset has to happen in the touch
	/// handlers.
	/// </summary>
	private bool oggettoSpawnato;

	/// <summary>
	/// Touch handlers OnBeginDrag, OnPress, OnKeep, OnTap and OnRelease, each receiving the current
	/// Tocco.
	/// </summary>
	public void OnBeginDrag(Tocco tocco)
	{
		// A drag off the shelf takes out one object, which the drag then carries.
		if (oggettoSpawnato || controllerScrapbook.mensolaSpawnerCanMove)
			return;
		oggettoSpawnato = true;
		SpawnaOggetto(tocco.posizioneMondo, tocco);
	}

	public void OnPress(Tocco tocco)
	{
		oggettoSpawnato = false;
	}

	public void OnKeep(Tocco tocco)
	{
		// The object taken out follows the finger until it is let go.
		if (oggettoSpawnato && controllerScrapbook.oggettoSelezionato != null)
		{
			Transform oggetto = controllerScrapbook.oggettoSelezionato.transform;
			oggetto.position = new Vector3(tocco.posizioneMondo.x, oggetto.position.y, tocco.posizioneMondo.z);
		}
	}

	public void OnTap(Tocco tocco)
	{
		// A tap puts a new object in the middle of the sheet.
		SpawnaOggetto(contenitoreOggetti.position, tocco);
	}

	public void OnRelease(Tocco tocco)
	{
		oggettoSpawnato = false;
	}

	/// <summary>
	/// Takes the spawn position and a Tocco to hand to the new object. prefabOggettoDaSpawnare and
	/// contenitoreOggetti are the prefab and parent set in the inspector.
	/// </summary>
	public void SpawnaOggetto(Vector3 posizione, Tocco toccoDaIniettare)
	{
		ControllerScrapbook controller = controllerScrapbook;
		if (controller.numeroOggettiSpawnati >= controller.numeroMassimoOggetti)
		{
			controller.avvisoTroppiOggetti.Appari();
			AudioManager.Instance.Play(controller.suonoTroppiOggetti);
			return;
		}
		OggettoScrapbook oggetto = Instantiate(prefabOggettoDaSpawnare, contenitoreOggetti).GetComponent<OggettoScrapbook>();
		oggetto.Inizializza();
		// Each new object goes on top of the others.
		int livello = controller.listaOggettiSulFoglio.Count == 0 ? 0 : controller.livelloPiuInAlto + 1;
		oggetto.transform.position = new Vector3(posizione.x, 0f, posizione.z);
		oggetto.ImpostaLivello(livello);
		controller.livelloPiuInAlto = livello;
		controller.listaOggettiSulFoglio.Add(oggetto);
		controller.numeroOggettiSpawnati++;
		controller.EffettoComparsa(posizione);
		controller.SelezionaOggetto(null);
		controller.SelezionaOggetto(oggetto);
	}
}
