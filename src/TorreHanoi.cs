/*
 * Tracks the discs on one Hanoi peg in listaDischi, where index 0 is the top slot and a disc at
 * position p, counted from the bottom, sits at index Length - p - 1. AggiungiDisco puts a disc on
 * the first free position that CalcolaPosizioneDisco reports, PrendiDiscoInCima lifts the top disc
 * off through TogliDisco, and PopolaTorre builds a stack with AggiungiDisco. OnPress hands presses
 * to ControllerHanoi, and IsCompleta and ControllaSeCompleta check the stack.
 */
using System;
using UnityEngine;

public class TorreHanoi : MonoBehaviour
{
	public int numeroTorre;
	public Transform rootBase;
	public ControllerHanoi controllerLivello;
	public Touchable scriptTouchable;
	public DiscoHanoi[] listaDischi;
	public Vector3[] posizioniDischi;

	/// <summary>
	/// A peg starts empty, with a slot for each of its positions.
	/// </summary>
	void Start()
	{
		this.listaDischi = new DiscoHanoi[this.posizioniDischi.Length];
	}

	public void GeneraPosizioni()
	{
		if (this.listaDischi != null && this.listaDischi.Length > 0)
		{
			for (int i = 0; i < this.listaDischi.Length; i++)
			{
				if (this.listaDischi[i] != null)
				{
					// Destroy only works in play mode, so the editor path uses DestroyImmediate.
					if (Application.isPlaying)
					{
						UnityEngine.Object.Destroy(this.listaDischi[i].gameObject);
					}
					else
					{
						UnityEngine.Object.DestroyImmediate(this.listaDischi[i].gameObject);
					}
				}
			}
		}
		// Every slot then holds a placeholder DiscoHanoi placed at posizioniDischi[j] under
		// rootBase.
		this.listaDischi = new DiscoHanoi[this.posizioniDischi.Length];
		for (int j = 0; j < this.posizioniDischi.Length; j++)
		{
			GameObject oggettoPosizione = new GameObject("Posizione Torre " + this.numeroTorre.ToString() + " " + j.ToString());
			DiscoHanoi segnaposto = oggettoPosizione.AddComponent<DiscoHanoi>();
			oggettoPosizione.transform.SetParent(this.rootBase);
			oggettoPosizione.transform.localPosition = this.posizioniDischi[j];
			this.listaDischi[j] = segnaposto;
		}
        this.rootBase.localScale = Vector3.one;
	}

	public void PopolaTorre(int numeroPiani)
	{
		// Counting down puts the largest disc in first, at position 0; disc i gets a width of 0.7
		// + 0.25i, so disc 3 is 1.45 wide.
		for (int i = numeroPiani; i > 0; i--)
		{
			GameObject oggettoDisco = UnityEngine.Object.Instantiate(this.controllerLivello.prefabDisco, this.controllerLivello.containerDischi);
			DiscoHanoi disco = oggettoDisco.GetComponent<DiscoHanoi>();
			disco.Spawnato();
			disco.numeroDisco = i;
			oggettoDisco.transform.localScale = new Vector3(0.7f + (float)i * 0.25f, 0.15f, 0.7f + (float)i * 0.25f);
			this.AggiungiDisco(disco);
		}
	}

	public bool IsCompleta()
	{
        // Passes only if every slot except index 0, the top slot, is empty and any disc there has
        // a numeroDisco of at most numeroDischi - monetineDaPagare, for example 3 when these are 5
        // and 2.
        for (int i = 1; i < this.listaDischi.Length; i++)
        {
            if (this.listaDischi[i] != null)
            {
                return false;
            }
        }
		foreach (DiscoHanoi discoHanoi in this.listaDischi)
		{
			if (discoHanoi != null && discoHanoi.numeroDisco > this.controllerLivello.numeroDischi - this.controllerLivello.monetineDaPagare)
			{
				return false;
			}
		}
		return true;
	}

	public void TogliDisco(DiscoHanoi disco)
	{
		// Maps the disc's bottom-based position to its index, then parks the position at 20, a
		// value that AggiungiDisco skips when it clears an old slot.
		this.listaDischi[this.listaDischi.Length - disco.numeroPosizione - 1] = null;
		disco.numeroPosizione = 20;
	}

	public void AggiungiDisco(DiscoHanoi disco)
	{
		if (disco.numeroPosizione < 20 && disco.numeroPosizione >= 0)
		{
			this.listaDischi[this.listaDischi.Length - disco.numeroPosizione - 1] = null;
		}
		// The free position is read once, before the disc takes it.
		int posizione = this.CalcolaPosizioneDisco();
		this.listaDischi[this.listaDischi.Length - posizione - 1] = disco;
		disco.numeroPosizione = posizione;
	}

	public DiscoHanoi PrendiDiscoInCima()
	{
		// The top disc sits one position below the first free one; on a full peg it is slot 0.
		int posizioneLibera = this.CalcolaPosizioneDisco();
		if (posizioneLibera != 0)
		{
			// With 5 slots and discs at positions 0 and 1, the free position is 2 and the top disc
			// is read at index 5 - 2 = 3.
			DiscoHanoi discoHanoi = this.listaDischi[posizioneLibera < 0 ? 0 : this.listaDischi.Length - posizioneLibera];
			this.TogliDisco(discoHanoi);
			return discoHanoi;
		}
		return null;
	}

	private int CalcolaPosizioneDisco()
	{
		// Scans from the top slot (index 0); returns -1 when the top slot is taken (peg full), 0
		// when the peg is empty, otherwise the position (from the bottom) one above the highest
		// filled slot.
		for (int i = 0; i < this.listaDischi.Length; i++)
		{
			if (this.listaDischi[i] != null)
			{
				if (i == 0)
				{
					return -1;
				}
				return this.listaDischi.Length - i;
			}
		}
		return 0;
	}

	public void OnPress(Tocco tocco)
	{
		this.controllerLivello.PremutoSuTorre(this);
	}

	public bool ControllaSeCompleta()
	{
		int numeroPrecedente = 20;
		// Walks upward from the bottom slot and skips empty slots; each disc must be smaller than
		// the last one seen, starting from 20, so 3 under 2 under 1 passes and 1 under 2 fails.
		for (int i = this.listaDischi.Length - 1; i >= 0; i--)
		{
			if (this.listaDischi[i] != null)
			{
				if (this.listaDischi[i].numeroDisco >= numeroPrecedente)
				{
					return false;
				}
				numeroPrecedente = this.listaDischi[i].numeroDisco;
			}
		}
		return true;
	}
}
