using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using System.Linq;
using System.Runtime.InteropServices;
#if UNITY_EDITOR
using UnityEditor;

#endif

//ASSEGNA QUESTO SCRIPT AL PREFAB DA CREARE IN LINEA
public class PoolSystem : MonoBehaviour
{
	#region fields inspector

	[Tooltip("Prefab in linea")]
	public GameObject prefab;

	[Tooltip("Cosa facciamo del prefab sorgente?")]
	public bool disattivaPrefab = true;

	[Tooltip("Numero di elementi di default")] 
	public int numeroOggetti = 10;

	[Tooltip("Cosa facciamo degli elementi inviati alla piscina?")]
	public bool disattivaOggettiPool = true;

	[Tooltip("Serve per il raggruppamento di tali oggetti nella gerarchia")] 
	public Transform container;

	[Tooltip("Controlla se fare l'inizializzazione dalla start di Unity")]
	public bool onStart = true;

	[Tooltip("Dice se i prefab della piscina possono espandersi al bisogno")]
	public bool canExpand;
	
	[ReadOnly]
	public bool inizializzato;

	[Header("\nDELAY INIZIALIZAZIONE")]
	[Tooltip("Aggiunge un tempo di attesa da 'Start' a 'OnEnable' di ognuno dei 'numeroOggetti'")]
	public float delay;
	[Tooltip("Cicli di attesa oltre il quale abilita/disabilita i prefab. Per evitare che su istanziazioni massicce il gioco si freezi troppo tempo a causa degli OnEnable/OnDisable")]
	public float tempoYieldCiclo = 0.001f;

	[Header("\nCALLBACKS")]
	[Tooltip("Evento invocato a piscina completata")]
	public UnityEvent callbackInizializzazione;
	
	[Header("\nDEBUG")]	
	[Tooltip("Lista oggetti piscina in play mode")] 
	public GameObject[] oggettiPool;

	#endregion fields inspector
	
	#region methods

	//Fa eseguire la funzione di inizializzazione
	private void Start()
	{
		if (onStart)
		{
			StartCoroutine(InizializzaCoroutine());
		}		
	}

	public void Inizializza(Action callbackInizializzazioneRuntime = null)
	{
		StartCoroutine(InizializzaCoroutine(callbackInizializzazioneRuntime));
	}

	private IEnumerator InizializzaCoroutine(Action callbackInizializzazioneRuntime = null)
	{
		yield return new WaitForSecondsRealtime(delay);
		
		if (prefab == null)
		{
			yield break;
		}
		if (container == null)
		{
			container = new GameObject($"PoolContainer_{prefab.name}").transform;
		}
		
		GameObject[] oggettiLocali = new GameObject[numeroOggetti];
		
		//istanzio i vari oggetti in linea
		for (int i = 0; i < numeroOggetti; i++)
		{
#if UNITY_EDITOR
			if (!EditorApplication.isPlaying)
			{				
				oggettiLocali[i] = PrefabUtility.InstantiatePrefab(prefab) as GameObject;				
			}
			else
			{				
				oggettiLocali[i] = Instantiate(prefab);
			}
#else								
			oggettiLocali[i] = Instantiate(prefab);					
#endif
						
			oggettiLocali[i].name = $"{prefab.name}_{i+1}";

			if (disattivaOggettiPool)
			{
				oggettiLocali[i].SetActive(false);
			}

			if (i % 10 == 0) yield return new WaitForSecondsRealtime(tempoYieldCiclo);
		}

		oggettiPool = oggettiLocali;

		inizializzato = true;
		
		callbackInizializzazioneRuntime?.Invoke();
		
		callbackInizializzazione?.Invoke();
	}

	///ritorna il primo oggetto disponibile in piscina
	public GameObject GetItemDisponibile()
	{
		foreach (var oggetto in oggettiPool)
		{						
			if (!oggetto.activeSelf)
			{				
				return oggetto;
			}			
		}

		if (canExpand)
		{
			GameObject nuovoOggetto = Instantiate(prefab);
			nuovoOggetto.SetActive(false);
			oggettiPool = oggettiPool.Append(nuovoOggetto).ToArray();
			return nuovoOggetto;
		}
		
		return null;
	}

	//fa partire il pezzo da in linea corrente dalla posizione indicata
	public GameObject Istanzia(Vector3 posizione)
	{
		GameObject oggettoDaInstanziare = GetItemDisponibile();
		if (oggettoDaInstanziare)
		{
			oggettoDaInstanziare.transform.SetParent(null);

			oggettoDaInstanziare.transform.position = posizione;
			oggettoDaInstanziare.SetActive(true);
		}
		
		return oggettoDaInstanziare;
	}

	//fa partire il pezzo da in linea corrente dalla posizione e dalla rotazione indicate
	public GameObject Istanzia(Vector3 posizione, Vector3 rotazioneLocale)
	{
		GameObject oggettoDaInstanziare = GetItemDisponibile();
		if (oggettoDaInstanziare)
		{
			oggettoDaInstanziare.transform.SetParent(null);

			oggettoDaInstanziare.transform.position = posizione;
			oggettoDaInstanziare.transform.Rotate(rotazioneLocale, Space.Self);
			oggettoDaInstanziare.SetActive(true);
		}
		
		return oggettoDaInstanziare;
	}
	
	///ritorna il primo oggetto disponibile in piscina e lo imposta ad attivo. (GameObject.SetActive manuale)
	public GameObject Instantiate(Vector3 posizione)
	{
		GameObject oggettoDaInstanziare = GetItemDisponibile();
		
		if (oggettoDaInstanziare)
		{
			oggettoDaInstanziare.transform.SetParent(null);

			oggettoDaInstanziare.transform.position = posizione;
		}
				
		return oggettoDaInstanziare;
	}
	
	//fa partire il pezzo da in linea corrente dalla posizione e dalla rotazione indicate
	public GameObject Instantiate(Vector3 posizione, Vector3 rotazioneLocale)
	{
		GameObject oggettoDaInstanziare = GetItemDisponibile();
		if (oggettoDaInstanziare)
		{
			oggettoDaInstanziare.transform.SetParent(null);

			oggettoDaInstanziare.transform.position = posizione;
			oggettoDaInstanziare.transform.Rotate(rotazioneLocale, Space.Self);
		}
		
		return oggettoDaInstanziare;
	}

	public GameObject Instantiate(Vector3 posizione, Quaternion rotazione, bool usaRotazioneInEulerAngles = false, Vector3 rotazioneEuler = default)
	{
		GameObject oggettoDaInstanziare = GetItemDisponibile();
		if (oggettoDaInstanziare)
		{
			oggettoDaInstanziare.transform.SetParent(null);

			oggettoDaInstanziare.transform.position = posizione;
			if (usaRotazioneInEulerAngles)
			{
				oggettoDaInstanziare.transform.eulerAngles = rotazioneEuler;
			}
			else
			{
				
				oggettoDaInstanziare.transform.rotation = rotazione;
			}
		}
		return oggettoDaInstanziare;
	}
	
	/// <summary>
	/// The component T of every object in the pool, in pool order.
	/// </summary>
	public T[] GetArrayFromPool<T>() where T : Component
	{
		return oggettiPool.Select(oggetto => oggetto.GetComponent<T>()).ToArray();
	}

	/// <summary>
	/// Gives an object back to the pool: it goes inactive, ready to be handed out again.
	/// </summary>
	public void Return(GameObject oggetto)
	{
		oggetto.SetActive(false);
	}

	//disattiva tutti gli oggetti in pool
	public void DisattivaTutti()
	{
		foreach (var oggetto in oggettiPool)
		{						
			if (oggetto.activeSelf)
			{				
				oggetto.SetActive(false);
			}			
		}
	}

	//Torna alle impostazioni di default
	private void Reset()
	{		
		disattivaPrefab = true;
		disattivaOggettiPool = true;
		numeroOggetti = 10;
		container = null;
		onStart = true;
		canExpand = false;
	}
#endregion methods
}
