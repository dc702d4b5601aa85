using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Showcase of other games. The cards come from prefabScheda and the entries in listaGiochi, and
/// transizione drives the screen's appearance.
/// </summary>
public class MoreGames : MonoBehaviour {
	
	[Header("Configurazione schede")] public float gapTraSchede;
	[Header("Per generare la lista")] public GameObject prefabScheda;
	public Transform containerSchede;
	public RectTransform contenutoScrollRect;
	public Transform limiteVideoAlto;
	public Transform limiteVideoBasso;
	public Transizione transizione;
	[Header("Plugin")] public List<GiocoMoreGames> listaGiochi;
	
	/// <summary>
	/// Holds the card instances built for the list.
	/// </summary>
	SchedaMoreGames[] listaSchede;
		
	RectTransform coordinatePrefab;

	/// <summary>
	/// Set while the screen is closing or appearing, one flag per phase.
	/// </summary>
	bool isDistruggendo;
	bool isComparendo;

	/// <summary>
	/// One card a game that is not this app and that the device can run, stacked gapTraSchede
	/// apart; then the screen appears.
	/// </summary>
	public void Start() {
		var giochi = listaGiochi.FindAll(g => g.bundleId != Application.identifier && g.ControllaSeRequisitiOK());
		coordinatePrefab = prefabScheda.GetComponent<RectTransform>();
		float passo = coordinatePrefab.sizeDelta.y + gapTraSchede;
		listaSchede = new SchedaMoreGames[giochi.Count];
		for (int i = 0; i < giochi.Count; i++) {
			listaSchede[i] = Instantiate(prefabScheda, containerSchede).GetComponent<SchedaMoreGames>();
			listaSchede[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(coordinatePrefab.anchoredPosition.x, -i * passo);
			listaSchede[i].Inizializza(giochi[i]);
		}
		contenutoScrollRect.sizeDelta = new Vector2(contenutoScrollRect.sizeDelta.x, giochi.Count * passo);
		isComparendo = true;
		transizione.Appari(Comparso);
	}

	/// <summary>
	/// The screen has appeared: the cards' videos start.
	/// </summary>
	public void Comparso() {
		isComparendo = false;
		foreach (var scheda in listaSchede) scheda.InizializzaVideo();
	}

	/// <summary>
	/// Only the cards between the two limits play their video.
	/// </summary>
	void Update() {
		if (isComparendo || isDistruggendo) return;
		foreach (var scheda in listaSchede) {
			float y = scheda.transform.position.y;
			bool visibile = y <= limiteVideoAlto.position.y && y >= limiteVideoBasso.position.y;
			if (visibile && !scheda.isPlaying) scheda.Riprendi();
			else if (!visibile && scheda.isPlaying) scheda.Pausa();
		}
	}

	//-----------

	public void ChiudiMoreGames() {
		if (isDistruggendo) return;
		isDistruggendo = true;
		transizione.Scompari(() => Destroy(gameObject));
	}

	//-----------

	public static GameObject Istanzia() { return Instantiate(Resources.Load<GameObject>("MoreGames")); } //istanzia e restituisce il gameobject contenente MoreGames script

	/// <summary>
	/// Static, so it can be queried without holding the instance.
	/// </summary>
	public static bool IsAttivo() { return FindObjectOfType<MoreGames>() != null; }
}
