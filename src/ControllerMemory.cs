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
	}

	// Creazione Gioco

	public void CreaSchema()
	{
	}

	private int ContaFrutti(TesseraMemory.TipoTesseraMemory frutto)
	{
		return 0;
	}

	public void GiraCarta(TesseraMemory tessera)
	{
	}
}
