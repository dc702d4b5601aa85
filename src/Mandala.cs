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
	}

	public void GeneraMandala()
	{
	}

	public void Colora(Image img)
	{
	}

	public void Undo()
	{
	}

	public void SendColor(Image img)
	{
	}

	public void Scala(float scala)
	{
	}

	public void ScalaPinch(Gesture gesture)
	{
	}

	public void SpostaVisuale(Tocco tocco)
	{
	}
}
