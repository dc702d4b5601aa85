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

	/// <summary>
	/// Paints a round stroke at a world point given as its x and z; the drawing camera maps it onto
	/// the texture. Nothing is painted while canDraw is off or outside the camera's view.
	/// </summary>
	public void CallBrush(Vector2 punto)
	{
		if (!canDraw)
			return;
		PrendiTexture();
		Vector3 viewport = telecameraCheDisegna.WorldToViewportPoint(new Vector3(punto.x, 0f, punto.y));
		int cx = Mathf.RoundToInt(viewport.x * texture2D.width), cy = Mathf.RoundToInt(viewport.y * texture2D.height);
		int raggio = Mathf.Max(1, Mathf.RoundToInt(raggioSchermoDaMettere * scala * texture2D.width));
		for (int y = cy - raggio; y <= cy + raggio; y++)
			for (int x = cx - raggio; x <= cx + raggio; x++)
				if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= raggio * raggio)
					texture2D.SetPixel(x, y, Color.white);
		Aggiorna();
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
