using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

// Nail Hammer Game
public class NailHammer : MonoBehaviour
{
	public bool canTap;
	
	public Transform pernoMartelloManico;
	public Transform pernoMartelloTestaHitPoint;
	public Transform limiteSU;
	public Transform limiteGIU;
	public Transform limiteSX;
	public Transform limiteDX;
	public Transform verticeInBasso;
	public Transform verticeInAlto;
	public GameObject prefabChiodo;
	public ParticleSystem particelleLegnoColpito;
	public ParticleSystem particelleChiodoColpito;
	public Transform containerChiodi;
	public List<GameObject> listaChiodiObj;
	public List<Chiodo> listaChiodi;
	public LayerMask layerMaskChiodi;
	public GameObject telecamera;
	public TextMesh scrittaPunteggio;
	public AudioClip[] suoniLegno;
	public AudioClip[] suoniChiodo;
	
	[ReadOnly]
	public bool isHammering;
	
	[ReadOnly]
	public int numeroChiodi;
	
	[ReadOnly]
	public int numeroChiodiConficcati;
	
	public Vector3[] posizioniCasuali;
	public bool[] posizioniOccupate;
	
	[ButtonInspector]
	[SerializeField]
	private bool inspector_bottone_23;
	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_20;
	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_22;

	private void Start()
	{
		MettiChiodiCaso();
	}

	public void OnPress(Tocco tocco)
	{
		if (canTap && !isHammering)
			Martellata(tocco.posizioneMondo);
	}

	private void TestPosizioniCasuali() { }

	/// <summary>
	/// Nails a random number of the free posizioniCasuali, one nail a position.
	/// </summary>
	private void MettiChiodiCaso()
	{
		posizioniOccupate = new bool[posizioniCasuali.Length];
		numeroChiodi = UnityEngine.Random.Range(1, posizioniCasuali.Length + 1);
		for (int i = 0; i < numeroChiodi; i++)
		{
			int indice;
			do indice = UnityEngine.Random.Range(0, posizioniCasuali.Length); while (posizioniOccupate[indice]);
			posizioniOccupate[indice] = true;
			GameObject chiodo = Instantiate(prefabChiodo, posizioniCasuali[indice], prefabChiodo.transform.rotation, containerChiodi);
			listaChiodiObj.Add(chiodo);
			listaChiodi.Add(chiodo.GetComponent<Chiodo>());
		}
	}

	private void CancellaChiodi()
	{
		foreach (GameObject chiodo in listaChiodiObj)
			Destroy(chiodo);
		listaChiodiObj.Clear();
		listaChiodi.Clear();
	}

	/// <summary>
	/// The hammer comes down with its head on posizione: a nail under it goes in one pose (wood
	/// otherwise), and each nail driven home scores a point.
	/// </summary>
	public void Martellata(Vector3 posizione)
	{
		isHammering = true;
		pernoMartelloManico.rotation = verticeInBasso.rotation;
		pernoMartelloManico.position += posizione - pernoMartelloTestaHitPoint.position;

		Vector3 origine = telecamera.transform.position;
		if (Physics.Raycast(origine, posizione - origine, out RaycastHit hit, Mathf.Infinity, layerMaskChiodi) && hit.collider.GetComponentInParent<Chiodo>() != null)
		{
			particelleChiodoColpito.transform.position = posizione;
			particelleChiodoColpito.Play();
			AudioManager.Instance.Play(suoniChiodo);
			if (hit.collider.GetComponentInParent<Chiodo>().Martellata())
			{
				numeroChiodiConficcati++;
				scrittaPunteggio.text = numeroChiodiConficcati.ToString();
				if (listaChiodi.TrueForAll(chiodo => chiodo.conficcato))
					SchemaFinito();
			}
		}
		else
		{
			particelleLegnoColpito.transform.position = posizione;
			particelleLegnoColpito.Play();
			AudioManager.Instance.Play(suoniLegno);
		}
	}

	/// <summary>
	/// Every nail is in: a new pattern of nails replaces it.
	/// </summary>
	private void SchemaFinito()
	{
		CancellaChiodi();
		MettiChiodiCaso();
	}

	/// <summary>
	/// After a blow the hammer swings back up to verticeInAlto; a new blow waits until it is there.
	/// </summary>
	private void Update()
	{
		if (!isHammering)
			return;
		pernoMartelloManico.rotation = Quaternion.RotateTowards(pernoMartelloManico.rotation, verticeInAlto.rotation, 720f * Time.deltaTime);
		if (Quaternion.Angle(pernoMartelloManico.rotation, verticeInAlto.rotation) < 1f)
			isHammering = false;
	}
}
