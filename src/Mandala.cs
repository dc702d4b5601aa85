using UnityEngine;
using UnityEngine.UI;

public class Mandala : MonoBehaviour
{
	public Color coloreAttivo;

	public Transform content;

	public GameObject[] primoGirone;

	public GameObject[] secondoGirone;

	public GameObject[] terzoGirone;

	public RectTransform selettoreColore;

	public GameObject pulsanteUndo;

	/// <summary>
	/// Slider for the zoom level; its range comes from the Inspector.
	/// </summary>
	public Slider sliderScala;

	public float modificatoreSpostaVisuale;

	/// <summary>
	/// These two fields hold a single image and colour, not a list, so they keep no longer history.
	/// </summary>
	private Image lastImage;

	private Color lastColor;

	private void Start()
	{
		this.GeneraMandala();
		this.pulsanteUndo.SetActive(false);
	}

	/// <summary>
	/// Builds a new mandala: each of the three rings shows one of its designs, picked at random.
	/// </summary>
	public void GeneraMandala()
	{
		foreach (GameObject[] girone in new[] { this.primoGirone, this.secondoGirone, this.terzoGirone })
		{
			int scelto = Random.Range(0, girone.Length);
			for (int i = 0; i < girone.Length; i++) girone[i].SetActive(i == scelto);
		}
	}

	/// <summary>
	/// Paints the tapped segment with the active colour, remembering its old one for Undo.
	/// </summary>
	public void Colora(Image img)
	{
		this.lastImage = img;
		this.lastColor = img.color;
		img.color = this.coloreAttivo;
		this.pulsanteUndo.SetActive(true);
	}

	public void Undo()
	{
		if (this.lastImage == null) return;
		this.lastImage.color = this.lastColor;
		this.lastImage = null;
		this.pulsanteUndo.SetActive(false);
	}

	/// <summary>
	/// A palette swatch makes its colour the active one; the selector moves onto it.
	/// </summary>
	public void SendColor(Image img)
	{
		this.coloreAttivo = img.color;
		this.selettoreColore.position = img.transform.position;
	}

	public void Scala(float scala)
	{
		this.content.localScale = new Vector3(scala, scala, 1f);
	}

	/// <summary>
	/// Two fingers pinching zoom the slider's value by the change in their distance.
	/// </summary>
	public void ScalaPinch(Gesture gesture)
	{
		if (Input.touchCount < 2) return;
		Touch a = Input.GetTouch(0);
		Touch b = Input.GetTouch(1);
		float prima = Vector2.Distance(a.position - a.deltaPosition, b.position - b.deltaPosition);
		if (prima > 0f) this.sliderScala.value *= Vector2.Distance(a.position, b.position) / prima;
	}

	/// <summary>
	/// Dragging moves the mandala with the finger, scaled by modificatoreSpostaVisuale.
	/// </summary>
	public void SpostaVisuale(Tocco tocco)
	{
		this.content.localPosition += (Vector3)(tocco.deltaPosizioneSchermo * this.modificatoreSpostaVisuale);
	}
}
