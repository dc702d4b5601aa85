using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x2000392")]
public class SpawnerOggettoScrapbook : MonoBehaviour
{
	[Token(Token = "0x4001F03")] [FieldOffset(Offset = "0x18")] public ControllerScrapbook controllerScrapbook;
	[Token(Token = "0x4001F04")] [FieldOffset(Offset = "0x20")] public GameObject prefabOggettoDaSpawnare;
	[Token(Token = "0x4001F05")] [FieldOffset(Offset = "0x28")] public Transform contenitoreOggetti;
	/// <summary>
	/// Private per-spawner flag. Nothing here resets it, so any reset has to happen in the touch
	/// handlers.
	/// </summary>
	[Token(Token = "0x4001F06")] [FieldOffset(Offset = "0x30")] private bool oggettoSpawnato;

	/// <summary>
	/// Touch handlers OnBeginDrag, OnPress, OnKeep, OnTap and OnRelease, each receiving the current
	/// Tocco.
	/// </summary>
	[Token(Token = "0x6001793")]
	[Address(RVA = "0x8BACB0", Offset = "0x8BACB0", VA = "0x8BACB0")]
	public void OnBeginDrag(Tocco tocco)
	{
		// A drag off the shelf takes out one object, which the drag then carries.
		if (oggettoSpawnato || controllerScrapbook.mensolaSpawnerCanMove)
			return;
		oggettoSpawnato = true;
		SpawnaOggetto(tocco.posizioneMondo, tocco);
	}

	[Token(Token = "0x6001794")]
	[Address(RVA = "0x8BACB4", Offset = "0x8BACB4", VA = "0x8BACB4")]
	public void OnPress(Tocco tocco)
	{
		oggettoSpawnato = false;
	}

	[Token(Token = "0x6001795")]
	[Address(RVA = "0x8BACD4", Offset = "0x8BACD4", VA = "0x8BACD4")]
	public void OnKeep(Tocco tocco)
	{
		// The object taken out follows the finger until it is let go.
		if (oggettoSpawnato && controllerScrapbook.oggettoSelezionato != null)
		{
			Transform oggetto = controllerScrapbook.oggettoSelezionato.transform;
			oggetto.position = new Vector3(tocco.posizioneMondo.x, oggetto.position.y, tocco.posizioneMondo.z);
		}
	}

	[Token(Token = "0x6001796")]
	[Address(RVA = "0x8BB088", Offset = "0x8BB088", VA = "0x8BB088")]
	public void OnTap(Tocco tocco)
	{
		// A tap puts a new object in the middle of the sheet.
		SpawnaOggetto(contenitoreOggetti.position, tocco);
	}

	[Token(Token = "0x6001797")]
	[Address(RVA = "0x8BB0B0", Offset = "0x8BB0B0", VA = "0x8BB0B0")]
	public void OnRelease(Tocco tocco)
	{
		oggettoSpawnato = false;
	}

	/// <summary>
	/// Takes the spawn position and a Tocco to hand to the new object. prefabOggettoDaSpawnare and
	/// contenitoreOggetti are the prefab and parent set in the inspector.
	/// </summary>
	[Token(Token = "0x6001798")]
	[Address(RVA = "0x8BADE0", Offset = "0x8BADE0", VA = "0x8BADE0")]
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
