using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[global::Il2CppDummyDll.TokenAttribute(Token = "0x20001C8")]
public class ControllerBento : MonoBehaviour
{
	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D6B")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
	[global::Il2CppDummyDll.AttributeAttribute(Name = "HeaderAttribute", RVA = "0x5BC0DC", Offset = "0x5BC0DC")]
	public float larghezzaGriglia;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D6C")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x1C")]
	public float velocitaSnap;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D6D")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
	public float velocitaTransizioneBacchette;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D6E")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x24")]
	public float velocitaAvanzamentoNastro;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D6F")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x28")]
	public float raggioTolleranzaControlloOverlap;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D70")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x2C")]
	public int tentativiControlloOverlap;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D71")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x30")]
	public LayerMask layerMaskColliders;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D72")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x38")]
	[global::Il2CppDummyDll.AttributeAttribute(Name = "HeaderAttribute", RVA = "0x5BC114", Offset = "0x5BC114")]
	public AudioClip suonoPezzoPreso;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D73")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x40")]
	public AudioClip suonoChiudiCoperchio;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D74")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x48")]
	public AudioClip suonoApriCoperchio;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D75")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x50")]
	public AudioSource suonoNastroTrasportatore;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D76")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x58")]
	public Transform posizioneCoperchioAperto;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D77")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x60")]
	public Transform posizioneCoperchioChiuso;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D78")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x68")]
	public Transform coperchio;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D79")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x70")]
	public Transform nastroTrasportatore;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D7A")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x78")]
	public Transform posizioneNastroAlto;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D7B")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x80")]
	public Transform posizioneNastroBasso;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D7C")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x88")]
	public Transform posizioneInizialeNastro;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D7D")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x90")]
	public Transform posizioneFinaleNastro;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D7E")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x98")]
	public Transform containerPezzi;	

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D7F")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xA0")]
	public Transform containerSpawner;	

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D80")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xA8")]
	public Transform containerSchemi;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D81")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xB0")]
	public Transizione pulsanteShare;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D82")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xB8")]
	public Transizione pulsanteFinisciBento;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D83")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC0")]
	public Transizione pulsanteCambiaBento;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D84")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC8")]
	public Transizione pulsanteAvanzaNastro;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D85")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xD0")]
	public Transizione pulsanteIndietreggiaNastro;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D86")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xD8")]
	public Transizione pulsanteAvanzaDivisorio;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D87")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xE0")]
	public Transizione pulsanteIndietreggiaDivisorio;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D88")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xE8")]
	public GameObject[] listaDivisori;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D89")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xF0")]
	public Box boxNastro;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D8A")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xF8")]
	public Box boxBento;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D8B")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x100")]
	public Transform telecamera;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D8C")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x108")]
	[global::Il2CppDummyDll.AttributeAttribute(Name = "ButtonInspector", RVA = "0x5BC14C", Offset = "0x5BC14C")]
	[SerializeField]
	private bool inspector_bottone_34;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D8D")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x110")]
	public List<SpawnerOggetti> listaSpawner;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D8E")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x118")]
	[global::Il2CppDummyDll.AttributeAttribute(Name = "ButtonInspector", RVA = "0x5BC1B4", Offset = "0x5BC1B4")]
	[SerializeField]
	private bool inspector_bottone_34q;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D8F")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x120")]
	public List<SchemaBento> listaSchemaBento;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D90")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x128")]
	public List<Transform> listaOggettiPresi;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D91")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x130")]
	public List<GameObject> oggettiDaEliminare;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D92")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x138")]
	private Vector3 posizioneCentraleNastro;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D93")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x148")]
	private SpawnerOggetti spawnerCorrente;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D94")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x150")]
	public Transform posizioneCameraFuori;

	/// <summary>
	/// Marked ReadOnly so it can be watched in the Inspector while the game runs, not set there.
	/// </summary>
	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D95")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x158")]
	[ReadOnly]
	[global::Il2CppDummyDll.AttributeAttribute(Name = "HeaderAttribute", RVA = "0x5BC21C", Offset = "0x5BC21C")]
	public PezzoBento pezzoInMano;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D96")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x160")]
	[ReadOnly]
	public bool haPezzoInMano;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D97")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x161")]
	[ReadOnly]
	public bool canTap;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D98")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x164")]
	public int indiceSpawnerCorrente;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D99")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x168")]
	public int indiceDivisorioCorrente;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D9A")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x16C")]
	private Vector3 posizioneInizialePezzoInMano;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D9B")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x178")]
	private bool isMuovendoNastro;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x4000D9C")]
	[global::Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x179")]
	private bool isCambiandoBento;

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CAD")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB4F9C", Offset = "0xCB4F9C", VA = "0xCB4F9C")]
	private void PrendiSpawner()
	{
		listaSpawner = new List<SpawnerOggetti>(containerSpawner.GetComponentsInChildren<SpawnerOggetti>(true));
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CAE")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB50F0", Offset = "0xCB50F0", VA = "0xCB50F0")]
	private void PrendiSchemiBento()
	{
		listaSchemaBento = new List<SchemaBento>(containerSchemi.GetComponentsInChildren<SchemaBento>(true));
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CAF")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB5244", Offset = "0xCB5244", VA = "0xCB5244")]
	[global::Il2CppDummyDll.AttributeAttribute(Name = "IteratorStateMachineAttribute", RVA = "0x5CA494", Offset = "0x5CA494")]
	/// <summary>
	/// Lays the first food on the conveyor, then the pieces can be taken.
	/// </summary>
	public IEnumerator Start()
	{
		PrendiSpawner();
		PrendiSchemiBento();
		posizioneCentraleNastro = nastroTrasportatore.position;
		SpawnaOggetti(indiceSpawnerCorrente);
		yield return null;
		canTap = true;
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CB0")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB52B0", Offset = "0xCB52B0", VA = "0xCB52B0")]
	public void PrendiPezzoBento(PezzoBento pezzo, Vector3 posizioneInizialePezzo)
	{
		pezzoInMano = pezzo;
		haPezzoInMano = true;
		posizioneInizialePezzoInMano = posizioneInizialePezzo;
		pezzo.Preso();
		AudioManager.Instance.Play(suonoPezzoPreso);
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CB1")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB5430", Offset = "0xCB5430", VA = "0xCB5430")]
	/// <summary>
	/// A piece let go in the box stays there; anywhere else it goes back where it was taken. The
	/// finish button shows while the box holds something, the divider buttons while it is empty.
	/// </summary>
	public void LasciaPezzo(PezzoBento pezzo)
	{
		pezzo.Lasciato();
		if (IsInBento(pezzo.transform))
		{
			if (!listaOggettiPresi.Contains(pezzo.transform)) listaOggettiPresi.Add(pezzo.transform);
			pezzo.transform.SetParent(containerPezzi);
		}
		else
		{
			listaOggettiPresi.Remove(pezzo.transform);
			pezzo.transform.position = posizioneInizialePezzoInMano;
		}
		pezzoInMano = null;
		haPezzoInMano = false;
		if (EsistonoPezziNelBento()) pulsanteFinisciBento.Appari();
		else pulsanteFinisciBento.Scompari();
		ControllaPezziPerDivisorio();
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CB2")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB543C", Offset = "0xCB543C", VA = "0xCB543C")]
	/// <summary>
	/// The divider can change only while the box is empty: its buttons hide once a piece is in.
	/// </summary>
	private void ControllaPezziPerDivisorio()
	{
		if (EsistonoPezziNelBento())
		{
			pulsanteAvanzaDivisorio.Scompari();
			pulsanteIndietreggiaDivisorio.Scompari();
		}
		else
		{
			pulsanteAvanzaDivisorio.Appari();
			pulsanteIndietreggiaDivisorio.Appari();
		}
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CB3")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB54B8", Offset = "0xCB54B8", VA = "0xCB54B8")]
	private bool EsistonoPezziNelBento()
	{
		foreach (Transform oggetto in listaOggettiPresi)
			if (oggetto != null && IsInBento(oggetto)) return true;
		return false;
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CB4")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB56A0", Offset = "0xCB56A0", VA = "0xCB56A0")]
	/// <summary>
	/// The chopsticks follow the touch, carrying the piece in hand.
	/// </summary>
	public void OnKeep(Tocco tocco)
	{
		if (haPezzoInMano) pezzoInMano.Aggiorna(tocco.posizioneMondo);
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CB5")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB575C", Offset = "0xCB575C", VA = "0xCB575C")]
	/// <summary>
	/// Shares a screenshot of the finished box.
	/// </summary>
	public void PremiBottoneShare()
	{
		FindObjectOfType<ShareMio>().Share();
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CB6")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB57B0", Offset = "0xCB57B0", VA = "0xCB57B0")]
	public void AvanzaNastroTrasportatore()
	{
		if (!isMuovendoNastro) StartCoroutine(CoroutineNastroTrasportatore(true));
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CB7")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB586C", Offset = "0xCB586C", VA = "0xCB586C")]
	public void IndietreggiaNastroTrasportatore()
	{
		if (!isMuovendoNastro) StartCoroutine(CoroutineNastroTrasportatore(false));
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CB8")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB57EC", Offset = "0xCB57EC", VA = "0xCB57EC")]
	[global::Il2CppDummyDll.AttributeAttribute(Name = "IteratorStateMachineAttribute", RVA = "0x5CA4F4", Offset = "0x5CA4F4")]
	/// <summary>
	/// The conveyor carries its food out at velocitaAvanzamentoNastro, to its final position going
	/// forward or to its initial one going back; the food left on it goes, and the food of the next
	/// (or previous) spawner comes in from the other end to the centre. No piece can be taken
	/// meanwhile.
	/// </summary>
	private IEnumerator CoroutineNastroTrasportatore(bool avanza = true)
	{
		isMuovendoNastro = true;
		canTap = false;
		suonoNastroTrasportatore.Play();
		Vector3 uscita = (avanza ? posizioneFinaleNastro : posizioneInizialeNastro).position;
		Vector3 entrata = (avanza ? posizioneInizialeNastro : posizioneFinaleNastro).position;
		yield return Sposta(nastroTrasportatore, uscita, Vector3.Distance(posizioneCentraleNastro, uscita) / velocitaAvanzamentoNastro);
		oggettiDaEliminare.RemoveAll(oggetto =>
		{
			bool sulNastro = oggetto.transform.parent == nastroTrasportatore;
			if (sulNastro) Destroy(oggetto);
			return sulNastro;
		});
		indiceSpawnerCorrente = (indiceSpawnerCorrente + (avanza ? 1 : listaSpawner.Count - 1)) % listaSpawner.Count;
		nastroTrasportatore.position = posizioneCentraleNastro;
		SpawnaOggetti(indiceSpawnerCorrente);
		nastroTrasportatore.position = entrata;
		yield return Sposta(nastroTrasportatore, posizioneCentraleNastro, Vector3.Distance(entrata, posizioneCentraleNastro) / velocitaAvanzamentoNastro);
		suonoNastroTrasportatore.Stop();
		canTap = true;
		isMuovendoNastro = false;
	}

	/// <summary>
	/// Moves oggetto to posizione in tempo seconds.
	/// </summary>
	private IEnumerator Sposta(Transform oggetto, Vector3 posizione, float tempo)
	{
		Vector3 partenza = oggetto.position;
		for (float t = 0f; t < tempo; t += Time.deltaTime)
		{
			oggetto.position = Vector3.Lerp(partenza, posizione, t / tempo);
			yield return null;
		}
		oggetto.position = posizione;
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CB9")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB58A8", Offset = "0xCB58A8", VA = "0xCB58A8")]
	public bool IsOnNastro(Transform oggetto)
	{
		return IsInBox(boxNastro, oggetto.position);
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CBA")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB55E4", Offset = "0xCB55E4", VA = "0xCB55E4")]
	public bool IsInBento(Transform oggetto)
	{
		return IsInBox(boxBento, oggetto.position);
	}

	/// <summary>
	/// Whether posizione is over the box, seen from above (x and z).
	/// </summary>
	private static bool IsInBox(Box box, Vector3 posizione)
	{
		Vector3 distanza = posizione - box.posizione;
		return Mathf.Abs(distanza.x) <= box.width / 2 && Mathf.Abs(distanza.z) <= box.height / 2;
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CBB")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB5964", Offset = "0xCB5964", VA = "0xCB5964")]
	/// <summary>
	/// Lays the food of spawner indice on the conveyor, one piece at each point of the matching
	/// schema, carried by the conveyor.
	/// </summary>
	public void SpawnaOggetti(int indice)
	{
		spawnerCorrente = listaSpawner[indice];
		SchemaBento schema = listaSchemaBento[indice % listaSchemaBento.Count];
		foreach (Transform posizione in schema.posizioni)
		{
			GameObject oggetto = spawnerCorrente.Instantiate(posizione.position, posizione.rotation);
			oggetto.transform.SetParent(nastroTrasportatore, true);
			oggetto.GetComponent<PezzoBento>().controllerBento = this;
			oggettiDaEliminare.Add(oggetto);
		}
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CBC")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB5B50", Offset = "0xCB5B50", VA = "0xCB5B50")]
	public void PremiPulsanteFinisciBento()
	{
		pulsanteFinisciBento.Scompari();
		StartCoroutine(FinisciBentoCoroutine());
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CBD")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB5B88", Offset = "0xCB5B88", VA = "0xCB5B88")]
	[global::Il2CppDummyDll.AttributeAttribute(Name = "IteratorStateMachineAttribute", RVA = "0x5CA554", Offset = "0x5CA554")]
	/// <summary>
	/// The box is done: the conveyor and divider buttons go, the lid closes over the box, and the
	/// box can be shared or a new one started.
	/// </summary>
	private IEnumerator FinisciBentoCoroutine()
	{
		canTap = false;
		pulsanteAvanzaNastro.Scompari();
		pulsanteIndietreggiaNastro.Scompari();
		pulsanteAvanzaDivisorio.Scompari();
		pulsanteIndietreggiaDivisorio.Scompari();
		AudioManager.Instance.Play(suonoChiudiCoperchio);
		yield return Sposta(coperchio, posizioneCoperchioChiuso.position, 0.5f);
		pulsanteShare.Appari();
		pulsanteCambiaBento.Appari();
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CBE")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB5BF4", Offset = "0xCB5BF4", VA = "0xCB5BF4")]
	/// <summary>
	/// Shows the next divider, or the previous one, going round the list.
	/// </summary>
	public void PremiPulsanteCambiaDivisorio(bool successivo)
	{
		CambiaDivisorio((indiceDivisorioCorrente + (successivo ? 1 : listaDivisori.Length - 1)) % listaDivisori.Length);
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CBF")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB5D08", Offset = "0xCB5D08", VA = "0xCB5D08")]
	private void CambiaDivisorio(int indice)
	{
		indiceDivisorioCorrente = indice;
		for (int i = 0; i < listaDivisori.Length; i++)
			listaDivisori[i].SetActive(i == indice);
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CC0")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB5DA8", Offset = "0xCB5DA8", VA = "0xCB5DA8")]
	public void PremiPulsanteCambiaBento()
	{
		if (!isCambiandoBento) StartCoroutine(CambiaBentoCoroutine());
	}

	[global::Il2CppDummyDll.TokenAttribute(Token = "0x6000CC1")]
	[global::Il2CppDummyDll.AddressAttribute(RVA = "0xCB5DE0", Offset = "0xCB5DE0", VA = "0xCB5DE0")]
	[global::Il2CppDummyDll.AttributeAttribute(Name = "IteratorStateMachineAttribute", RVA = "0x5CA5B4", Offset = "0x5CA5B4")]
	/// <summary>
	/// A new box: the camera looks away to posizioneCameraFuori while the finished food goes and
	/// the conveyor gets the current spawner's food again, then comes back and the lid opens.
	/// </summary>
	private IEnumerator CambiaBentoCoroutine()
	{
		isCambiandoBento = true;
		pulsanteShare.Scompari();
		pulsanteCambiaBento.Scompari();
		Vector3 posizioneCamera = telecamera.position;
		yield return Sposta(telecamera, posizioneCameraFuori.position, 0.5f);
		foreach (GameObject oggetto in oggettiDaEliminare) Destroy(oggetto);
		oggettiDaEliminare.Clear();
		listaOggettiPresi.Clear();
		SpawnaOggetti(indiceSpawnerCorrente);
		yield return Sposta(telecamera, posizioneCamera, 0.5f);
		AudioManager.Instance.Play(suonoApriCoperchio);
		yield return Sposta(coperchio, posizioneCoperchioAperto.position, 0.5f);
		pulsanteAvanzaNastro.Appari();
		pulsanteIndietreggiaNastro.Appari();
		ControllaPezziPerDivisorio();
		canTap = true;
		isCambiandoBento = false;
	}
}
