using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControllerBento : MonoBehaviour
{
	public float larghezzaGriglia;

	public float velocitaSnap;

	public float velocitaTransizioneBacchette;

	public float velocitaAvanzamentoNastro;

	public float raggioTolleranzaControlloOverlap;

	public int tentativiControlloOverlap;

	public LayerMask layerMaskColliders;

	public AudioClip suonoPezzoPreso;

	public AudioClip suonoChiudiCoperchio;

	public AudioClip suonoApriCoperchio;

	public AudioSource suonoNastroTrasportatore;

	public Transform posizioneCoperchioAperto;

	public Transform posizioneCoperchioChiuso;

	public Transform coperchio;

	public Transform nastroTrasportatore;

	public Transform posizioneNastroAlto;

	public Transform posizioneNastroBasso;

	public Transform posizioneInizialeNastro;

	public Transform posizioneFinaleNastro;

	public Transform containerPezzi;	

	public Transform containerSpawner;	

	public Transform containerSchemi;

	public Transizione pulsanteShare;

	public Transizione pulsanteFinisciBento;

	public Transizione pulsanteCambiaBento;

	public Transizione pulsanteAvanzaNastro;

	public Transizione pulsanteIndietreggiaNastro;

	public Transizione pulsanteAvanzaDivisorio;

	public Transizione pulsanteIndietreggiaDivisorio;

	public GameObject[] listaDivisori;

	public Box boxNastro;

	public Box boxBento;

	public Transform telecamera;

	[SerializeField]
	private bool inspector_bottone_34;

	public List<SpawnerOggetti> listaSpawner;

	[SerializeField]
	private bool inspector_bottone_34q;

	public List<SchemaBento> listaSchemaBento;

	public List<Transform> listaOggettiPresi;

	public List<GameObject> oggettiDaEliminare;

	private Vector3 posizioneCentraleNastro;

	private SpawnerOggetti spawnerCorrente;

	public Transform posizioneCameraFuori;

	/// <summary>
	/// Marked ReadOnly so it can be watched in the Inspector while the game runs, not set there.
	/// </summary>
	[ReadOnly]
	public PezzoBento pezzoInMano;

	[ReadOnly]
	public bool haPezzoInMano;

	[ReadOnly]
	public bool canTap;

	public int indiceSpawnerCorrente;

	public int indiceDivisorioCorrente;

	private Vector3 posizioneInizialePezzoInMano;

	private bool isMuovendoNastro;

	private bool isCambiandoBento;

	private void PrendiSpawner()
	{
		listaSpawner = new List<SpawnerOggetti>(containerSpawner.GetComponentsInChildren<SpawnerOggetti>(true));
	}

	private void PrendiSchemiBento()
	{
		listaSchemaBento = new List<SchemaBento>(containerSchemi.GetComponentsInChildren<SchemaBento>(true));
	}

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

	public void PrendiPezzoBento(PezzoBento pezzo, Vector3 posizioneInizialePezzo)
	{
		pezzoInMano = pezzo;
		haPezzoInMano = true;
		posizioneInizialePezzoInMano = posizioneInizialePezzo;
		pezzo.Preso();
		AudioManager.Instance.Play(suonoPezzoPreso);
	}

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

	private bool EsistonoPezziNelBento()
	{
		foreach (Transform oggetto in listaOggettiPresi)
			if (oggetto != null && IsInBento(oggetto)) return true;
		return false;
	}

	/// <summary>
	/// The chopsticks follow the touch, carrying the piece in hand.
	/// </summary>
	public void OnKeep(Tocco tocco)
	{
		if (haPezzoInMano) pezzoInMano.Aggiorna(tocco.posizioneMondo);
	}

	/// <summary>
	/// Shares a screenshot of the finished box.
	/// </summary>
	public void PremiBottoneShare()
	{
		FindObjectOfType<ShareMio>().Share();
	}

	public void AvanzaNastroTrasportatore()
	{
		if (!isMuovendoNastro) StartCoroutine(CoroutineNastroTrasportatore(true));
	}

	public void IndietreggiaNastroTrasportatore()
	{
		if (!isMuovendoNastro) StartCoroutine(CoroutineNastroTrasportatore(false));
	}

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

	public bool IsOnNastro(Transform oggetto)
	{
		return IsInBox(boxNastro, oggetto.position);
	}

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

	public void PremiPulsanteFinisciBento()
	{
		pulsanteFinisciBento.Scompari();
		StartCoroutine(FinisciBentoCoroutine());
	}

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

	/// <summary>
	/// Shows the next divider, or the previous one, going round the list.
	/// </summary>
	public void PremiPulsanteCambiaDivisorio(bool successivo)
	{
		CambiaDivisorio((indiceDivisorioCorrente + (successivo ? 1 : listaDivisori.Length - 1)) % listaDivisori.Length);
	}

	private void CambiaDivisorio(int indice)
	{
		indiceDivisorioCorrente = indice;
		for (int i = 0; i < listaDivisori.Length; i++)
			listaDivisori[i].SetActive(i == indice);
	}

	public void PremiPulsanteCambiaBento()
	{
		if (!isCambiandoBento) StartCoroutine(CambiaBentoCoroutine());
	}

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
