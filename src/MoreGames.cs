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

	// Use this for initialization
	public void Start() {}

	public void Comparso() {}

	// Update is called once per frame
	void Update() {}

	//-----------

	public void ChiudiMoreGames() {}

	//-----------

	public static GameObject Istanzia() { return null; } //istanzia e restituisce il gameobject contenente MoreGames script

	/// <summary>
	/// Static, so it can be queried without holding the instance.
	/// </summary>
	public static bool IsAttivo() { return false; }
}
