using UnityEngine;

public class VisualizzatoreTocchi : MonoBehaviour
{
	[Header("Impostazioni")]
	public int numeroDitaMassime;
	public bool usaSempreAloni;

	[Header("Prefabs")]
	public GameObject prefabDito;
	public GameObject prefabAlone;
	[Tooltip("Riferimento a un oggetto nella scena per posizionare il dito")]
	public Transform targetDito;
	public Transform containerAloni;

	GameObject[] listaAloni; // Lista degli effetti di tocco dello schermo
	int oldNumeroTocchi;

	void Start()
	{
		listaAloni = new GameObject[numeroDitaMassime];
		for (int i = 0; i < numeroDitaMassime; i++)
		{
			listaAloni[i] = Instantiate(prefabAlone, transform.position, transform.rotation, containerAloni);
			listaAloni[i].SetActive(false);
		}
	}

	void Update()
	{
		// Alone dita
		if (Input.touchCount > numeroDitaMassime)
		{
			// With more touches than pooled halos nothing updates this frame, which keeps
			// listaAloni[i] below in range.
			return;
		}

		// Visualizzo il dito
		if (prefabDito != null)
		{
			int numeroDitaPresenti = 0;
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch dito = Input.GetTouch(i);

				// Ended touches neither show nor count.
				if (dito.phase == TouchPhase.Ended)
				{
					continue;
				}

				// One shared marker: with several moving touches it ends at the last one.
				CompariDito();
				PosizionaDito(dito.position);

				numeroDitaPresenti++;
			}

			// Se non ho piu' delle il dito, rimuovilo
			if (numeroDitaPresenti == 0)
			{
				ScompariDito();
			}
		}

		// Visualizzo gli aloni
		if (!Application.isEditor && Input.touchCount == 0 && !usaSempreAloni)
		{
			DisattivaAloni();
		}

		// In this mode halos move only when the touch count changes, and DisattivaAloni never
		// hides them.
		if (Input.touchCount == oldNumeroTocchi && usaSempreAloni)
		{
			return;
		}

		if (!usaSempreAloni)
		{
			DisattivaAloni();
		}

		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch dito = Input.GetTouch(i);

			if (dito.phase == TouchPhase.Stationary || dito.phase == TouchPhase.Ended)
			{
				continue;
			}

			GameObject alone = listaAloni[i];
			alone.SetActive(true);
			alone.transform.position = dito.position;
			alone.transform.position = usaSempreAloni
				? new Vector3(
						dito.position.x - (Input.mousePosition.x - Input.GetTouch(0).position.x), // Correzione errata di posizionamento da parte di Unity
						dito.position.y - (Input.mousePosition.y - Input.GetTouch(0).position.y), // Correzione errata di posizionamento da parte di Unity
						0f)
				: new Vector3(dito.position.x, dito.position.y, 0f);
		}
	}

	/*
	 * Mostra il prefab del dito
	 */
	void CompariDito()
	{
		if (targetDito == null)
		{
			return;
		}

		targetDito.localScale = Vector3.one;
	}

	/*
	 * Nascondi il prefab del dito
	 */
	void ScompariDito()
	{
		if (targetDito == null)
		{
			return;
		}

		targetDito.localScale = Vector3.zero;
	}

	/*
	 * Sposta il dito
	 */
	void PosizionaDito(Vector3 posizione)
	{
		if (targetDito == null)
		{
			return;
		}

		// Shifted by the mouse-to-first-touch offset: touch 0 at (100,200) and mouse at (110,205)
		// put a touch at (300,400) at (290,395). Only called while a touch exists, so GetTouch(0)
		// is valid.
		targetDito.position = new Vector3(
			posizione.x - (Input.mousePosition.x - Input.GetTouch(0).position.x), // Correzione errata di posizionamento da parte di Unity
			posizione.y - (Input.mousePosition.y - Input.GetTouch(0).position.y), // Correzione errata di posizionamento da parte di Unity
			0f);
	}

	/*
	 * Rimuove gli aloni visualizzati nei tocchi
	 */
	void DisattivaAloni()
	{
		if (usaSempreAloni)
		{
			return;
		}

		for (int i = 0; i < numeroDitaMassime; i++)
		{
			listaAloni[i].SetActive(false);
		}
	}

	bool IsToccoDown(Touch tocco)
	{
		return tocco.phase == TouchPhase.Began;
	}

	bool IsToccoUp(Touch tocco)
	{
		return tocco.phase == TouchPhase.Ended || tocco.phase == TouchPhase.Canceled;
	}
}
