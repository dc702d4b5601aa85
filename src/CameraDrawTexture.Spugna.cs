using UnityEngine;

/// <summary>
/// The sponge side of CameraDrawTexture: the sponge wipes the dirt (the opaque pixels) off
/// texture2D where it touches, and the cleaning toys read how much is left.
/// </summary>
public partial class CameraDrawTexture
{
	[Header("Spugna")]
	public Material materialeSpugna;

	[Tooltip("Dimensione della spugna all'inizio di ogni passata")]
	public float dimensioneStart = 1f;

	/// <summary> The texture as the sponge last left it </summary>
	[HideInInspector] public Texture2D ultimaTexture;

	/// <summary> A texture all white, made by SetTexturaBianca </summary>
	[HideInInspector] public Texture2D textureBiancaPiena;

	/// <summary> What a new pass of the sponge starts from: where the last one left off </summary>
	public Texture2D textureToPaste => ultimaTexture != null ? ultimaTexture : texture2D;

	/// <summary> The dirty (not fully transparent) pixels left on texture2D </summary>
	public int splatPresenti
	{
		get
		{
			int splat = 0;
			if (texture2D != null)
				foreach (Color32 pixel in texture2D.GetPixels32())
					if (pixel.a > 0)
						splat++;
			return splat;
		}
	}

	/// <summary>
	/// The sponge at the touch's world point (its x and z, as CallBrush) wipes a round patch of
	/// texture2D clean; the result is kept as ultimaTexture.
	/// </summary>
	public void ControllaSonoInContatto(Tocco tocco)
	{
		PrendiTexture();
		Vector3 viewport = telecameraCheDisegna.WorldToViewportPoint(new Vector3(tocco.posizioneMondo.x, 0f, tocco.posizioneMondo.z));
		int cx = Mathf.RoundToInt(viewport.x * texture2D.width), cy = Mathf.RoundToInt(viewport.y * texture2D.height);
		int raggio = Mathf.Max(1, Mathf.RoundToInt(raggioSchermoDaMettere * scala * texture2D.width));
		for (int y = cy - raggio; y <= cy + raggio; y++)
			for (int x = cx - raggio; x <= cx + raggio; x++)
				if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= raggio * raggio)
					texture2D.SetPixel(x, y, Color.clear);
		Aggiorna();
		ultimaTexture = texture2D;
	}

	/// <summary>
	/// Told the cleaned percentage: at 100 the drawing stops.
	/// </summary>
	public void IsPulito(int percentuale)
	{
		if (percentuale >= 100)
			NonDisegnarePiu();
	}

	/// <summary>
	/// Makes textureBiancaPiena: a texture of the drawing's size, all white.
	/// </summary>
	public void SetTexturaBianca()
	{
		textureBiancaPiena = new Texture2D(width, height, TextureFormat.RGBA32, false);
		Color[] bianchi = new Color[width * height];
		for (int i = 0; i < bianchi.Length; i++)
			bianchi[i] = Color.white;
		textureBiancaPiena.SetPixels(bianchi);
		textureBiancaPiena.Apply(false);
	}
}
