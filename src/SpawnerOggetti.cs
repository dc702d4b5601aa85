using System.Collections.Generic;
using UnityEngine;

// Token: 0x0200012A RID: 298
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

	// Token: 0x06000926 RID: 2342
	private void Start()
	{
	}

	// Token: 0x06000927 RID: 2343
	private void Spawna()
	{
	}

	// Token: 0x06000928 RID: 2344
	public GameObject Istanzia(Vector3 posizione)
	{
		// Always null here, so callers must check the result before use.
		return null;
	}

	// Token: 0x06000929 RID: 2345
	public GameObject Istanzia(Vector3 posizione, Vector3 rotazioneLocale)
	{
		return null;
	}

	// Token: 0x0600092A RID: 2346
	public GameObject Instantiate(Vector3 posizione)
	{
		return null;
	}

	// Token: 0x0600092B RID: 2347
	public GameObject Instantiate(Vector3 posizione, Vector3 rotazioneLocale)
	{
		return null;
	}

	// Token: 0x0600092C RID: 2348
	public GameObject Instantiate(Vector3 posizione, Quaternion rotazione, bool usaRotazioneInEulerAngles = false, Vector3 rotazioneEuler = default(Vector3))
	{
		// A copy of the template in the container, at the position and rotation given (the euler
		// angles instead when asked), active and listed among the spawned objects.
		GameObject oggetto = Object.Instantiate(prefab, posizione, usaRotazioneInEulerAngles ? Quaternion.Euler(rotazioneEuler) : rotazione, container);
		oggetto.SetActive(true);
		listaOggettiSpawnati.Add(oggetto);
		return oggetto;
	}

	// Token: 0x0600092D RID: 2349
	public void DisattivaTutti()
	{
	}

	// Token: 0x0600092E RID: 2350
	public void DistruggeTutti()
	{
	}

	// Token: 0x0600092F RID: 2351
	public void EliminaOggetto(GameObject oggettoDaEliminare)
	{
	}

	// Token: 0x06000930 RID: 2352
	public void TogliElementoDallaLista(GameObject oggettoDaEliminare)
	{
	}

	// Token: 0x06000931 RID: 2353
	public void RimuoviElementiVuoti()
	{
	}

	// Token: 0x06000932 RID: 2354
	private void Reset()
	{
	}
}
