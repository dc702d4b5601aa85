using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The brush side of CameraDrawTexture: strokes are stamped on texture2D, which is then drawn into
/// the camera's render texture, where the coverage checks read it.
/// </summary>
public partial class CameraDrawTexture
{
	[Serializable]
	public class EventoRenderTexture : UnityEvent<RenderTexture> { }

	[Tooltip("Texture su cui il pennello disegna")]
	public Texture2D texture2D;

	[Tooltip("Raggio del pennello, in parti della larghezza della texture")]
	public float raggioSchermoDaMettere = 0.05f;

	[Tooltip("Moltiplicatore del raggio del pennello")]
	public float scala = 1f;

	public bool canDraw = true;

	/// <summary> The brush's place on the texture, -1 to 1 on each axis with 0 at the centre </summary>
	[HideInInspector] public Vector2 direzioneCursore;
	/// <summary> Whether the brush is down, having stamped its circle </summary>
	[HideInInspector] public bool isCreatoCerchio;
	/// <summary> The centre of the brush's circle on the texture, in pixels </summary>
	[HideInInspector] public Vector2 puntoSuTexturaQuandoPremo;

	/// <summary>
	/// Paints a round stroke at a world point given as its x and z, taken at ground level (y 0).
	/// </summary>
	public void CallBrush(Vector2 punto)
	{
		CallBrush(new Vector3(punto.x, 0f, punto.y));
	}

	/// <summary>
	/// Paints a round stroke where the drawing camera sees a world point; the camera maps it onto
	/// the texture, and the brush's place there is kept (puntoSuTexturaQuandoPremo, direzioneCursore).
	/// Nothing is painted while canDraw is off or outside the camera's view.
	/// </summary>
	public void CallBrush(Vector3 punto)
	{
		if (!canDraw)
			return;
		PrendiTexture();
		Vector3 viewport = telecameraCheDisegna.WorldToViewportPoint(punto);
		int cx = Mathf.RoundToInt(viewport.x * texture2D.width), cy = Mathf.RoundToInt(viewport.y * texture2D.height);
		puntoSuTexturaQuandoPremo = new Vector2(cx, cy);
		direzioneCursore = new Vector2(viewport.x * 2f - 1f, viewport.y * 2f - 1f);
		int raggio = Mathf.Max(1, Mathf.RoundToInt(raggioSchermoDaMettere * scala * texture2D.width));
		for (int y = cy - raggio; y <= cy + raggio; y++)
			for (int x = cx - raggio; x <= cx + raggio; x++)
				if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= raggio * raggio)
					texture2D.SetPixel(x, y, Color.white);
		Aggiorna();
	}

	/// <summary>
	/// Feeds a touch to the brush: a press or keep paints where the drawing camera sees the touch's
	/// world point and puts the brush down; a release or cancel lifts it.
	/// </summary>
	public void AggiungiTocco(Tocco tocco)
	{
		isCreatoCerchio = tocco.tipoTocco == Tocco.TipoTocco.Press || tocco.tipoTocco == Tocco.TipoTocco.Keep;
		if (isCreatoCerchio)
			CallBrush(tocco.posizioneMondo);
	}

	/// <summary>
	/// Puts the brush under the touch: posizione moves there on its own horizontal plane and a
	/// stroke is painted at that point.
	/// </summary>
	public void SettaBinStatico(Tocco tocco, ref Vector3 posizione)
	{
		posizione = new Vector3(tocco.posizioneMondo.x, posizione.y, tocco.posizioneMondo.z);
		CallBrush(new Vector2(posizione.x, posizione.z));
	}

	[Tooltip("Percentuale dell'area da pulire perché sia completata")]
	public int sogliaPercentuale = 100;

	[Tooltip("Quanto della zolla è stato spazzato via")]
	public float percentualeCorrente;

	public bool creaSfumatura;

	/// <summary>
	/// Draws the strokes made so far into the camera's render texture, where the checks read them.
	/// </summary>
	public void DisegnaSuRenderTexture(float sfumatura, Box area)
	{
		PrendiTexture();
		Aggiorna();
	}

	/// <summary>
	/// The share, 0 to 1, of the area (a box in the world, seen from above by the drawing camera)
	/// that the strokes cover in the render texture.
	/// </summary>
	public float CalcolaPercentuale(Box area)
	{
		Texture2D controllo = CopiaRenderTextureInTextureControllo();
		Vector3 minimo = telecameraCheDisegna.WorldToViewportPoint(area.posizione - area.dimensione / 2f);
		Vector3 massimo = telecameraCheDisegna.WorldToViewportPoint(area.posizione + area.dimensione / 2f);
		int x0 = Mathf.FloorToInt(Mathf.Min(minimo.x, massimo.x) * controllo.width), x1 = Mathf.CeilToInt(Mathf.Max(minimo.x, massimo.x) * controllo.width);
		int y0 = Mathf.FloorToInt(Mathf.Min(minimo.y, massimo.y) * controllo.height), y1 = Mathf.CeilToInt(Mathf.Max(minimo.y, massimo.y) * controllo.height);
		int coperti = 0, totale = 0;
		for (int y = Mathf.Max(0, y0); y < Mathf.Min(controllo.height, y1); y++)
			for (int x = Mathf.Max(0, x0); x < Mathf.Min(controllo.width, x1); x++)
			{
				totale++;
				if (controllo.GetPixel(x, y).r > 0.5f)
					coperti++;
			}
		return totale == 0 ? 0f : (float)coperti / totale;
	}

	/// <summary>
	/// Wipes every stroke, leaving a transparent texture.
	/// </summary>
	public void EliminaTraccia()
	{
		PrendiTexture();
		texture2D.SetPixels(new Color[texture2D.width * texture2D.height]);
		Aggiorna();
	}

	public void NonDisegnarePiu()
	{
		canDraw = false;
	}

	private void PrendiTexture()
	{
		if (texture2D == null)
			texture2D = new Texture2D(width, height, TextureFormat.RGBA32, false);
	}

	private void Aggiorna()
	{
		texture2D.Apply(false);
		if (renderTextureCamera != null)
			Graphics.Blit(texture2D, renderTextureCamera);
	}
}
