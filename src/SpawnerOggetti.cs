using System.Collections.Generic;
using UnityEngine;

public class SpawnerOggetti : MonoBehaviour
{
	/// <summary>
	/// Template that Istanzia and Instantiate copy into the container.
	/// </summary>
	public GameObject prefab;

	/// <summary>
	/// Flag kept beside the template; no method shown reads it.
	/// </summary>
	public bool disattivaPrefab;

	public Transform container;

	/// <summary>
	/// Serialized so the inspector keeps it; nothing shown reads it.
	/// </summary>
	[SerializeField]
	private bool inspector_bottone_29;

	/// <summary>
	/// Public, so other scripts and the inspector can add or remove entries directly.
	/// </summary>
	public List<GameObject> listaOggettiSpawnati;

	private int numeroOggetti;

	private void Start()
	{
	}

	private void Spawna()
	{
	}

	public GameObject Istanzia(Vector3 posizione)
	{
		// Always null here, so callers must check the result before use.
		return null;
	}

	public GameObject Istanzia(Vector3 posizione, Vector3 rotazioneLocale)
	{
		return null;
	}

	public GameObject Instantiate(Vector3 posizione)
	{
		return null;
	}

	public GameObject Instantiate(Vector3 posizione, Vector3 rotazioneLocale)
	{
		return null;
	}

	public GameObject Instantiate(Vector3 posizione, Quaternion rotazione, bool usaRotazioneInEulerAngles = false, Vector3 rotazioneEuler = default(Vector3))
	{
		// A copy of the template in the container, at the position and rotation given (the euler
		// angles instead when asked), active and listed among the spawned objects.
		GameObject oggetto = Object.Instantiate(prefab, posizione, usaRotazioneInEulerAngles ? Quaternion.Euler(rotazioneEuler) : rotazione, container);
		oggetto.SetActive(true);
		listaOggettiSpawnati.Add(oggetto);
		return oggetto;
	}

	public void DisattivaTutti()
	{
	}

	public void DistruggeTutti()
	{
	}

	public void EliminaOggetto(GameObject oggettoDaEliminare)
	{
	}

	public void TogliElementoDallaLista(GameObject oggettoDaEliminare)
	{
	}

	public void RimuoviElementiVuoti()
	{
	}

	private void Reset()
	{
	}
}
