using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControllerMemory : MonoBehaviour
{
	/// <summary>
	/// Public fields are serialized by Unity, so values set in the Inspector replace these
	/// defaults.
	/// </summary>
	public TesseraMemory[] tessere;
	public AudioClip suonoGirato;
	public Sprite[] spriteFrutta;
	public bool canInput;
	public bool primaGirata;
	public AudioClip suonoApplauso;
	public AudioClip suonoCorretto;
	public AudioClip suonoGirata;
	public int tentativi;
	public Text scrittaTentativi;
	public int punti;
	private TesseraMemory primaTessera;
	private TesseraMemory secondaTessera;
	private TesseraMemory.TipoTesseraMemory fruttoGirato;
	private List<TesseraMemory.TipoTesseraMemory> listaFruttiCreati;
	/// <summary>
	/// SerializeField makes Unity save this private flag and show it in the Inspector even though
	/// it is not public; the ButtonInspector attribute applies to it.
	/// </summary>
	[ButtonInspector]
	[SerializeField]
	private bool inspector_bottone_12;

	public void Start()
	{
		CreaSchema();
	}

	// Creazione Gioco

	/// <summary>
	/// Deals the first tessere.Length / 2 fruits, two tiles each, at random and covers every tile.
	/// </summary>
	public void CreaSchema()
	{
		listaFruttiCreati = new List<TesseraMemory.TipoTesseraMemory>();
		foreach (var tessera in tessere)
		{
			TesseraMemory.TipoTesseraMemory frutto;
			do frutto = (TesseraMemory.TipoTesseraMemory)Random.Range(0, tessere.Length / 2);
			while (ContaFrutti(frutto) >= 2);
			listaFruttiCreati.Add(frutto);
			tessera.CreaTessera(frutto);
			tessera.coperta = true;
		}
		tentativi = 0;
		punti = 0;
		primaGirata = false;
		scrittaTentativi.text = tentativi.ToString();
		canInput = true;
	}

	private int ContaFrutti(TesseraMemory.TipoTesseraMemory frutto)
	{
		return listaFruttiCreati.FindAll(f => f == frutto).Count;
	}

	/// <summary>
	/// A tile has finished turning face up: the first of a pair is kept, the second is compared
	/// with it; two different fruits are covered again.
	/// </summary>
	public void GiraCarta(TesseraMemory tessera)
	{
		if (!primaGirata)
		{
			primaTessera = tessera;
			fruttoGirato = tessera.frutto;
			primaGirata = true;
			return;
		}
		secondaTessera = tessera;
		primaGirata = false;
		tentativi++;
		scrittaTentativi.text = tentativi.ToString();
		if (secondaTessera.frutto == fruttoGirato)
		{
			punti++;
			AudioManager.Instance.Play(punti == tessere.Length / 2 ? suonoApplauso : suonoCorretto);
		}
		else
		{
			primaTessera.coperta = true;
			secondaTessera.coperta = true;
			primaTessera.CopriTessera();
			secondaTessera.CopriTessera();
		}
	}
}
