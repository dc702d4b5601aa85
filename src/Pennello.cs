using CalveNor.Shared.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

/// <summary>
/// A sheet to paint on with the finger: chalk in the colour picked, an eraser, and a button that
/// clears the sheet.
/// </summary>
public class Pennello : MonoBehaviour
{
	/// <summary>
	/// Makes the sheet (foglioTemporaneo, dimensioneFoglioX by dimensioneFoglioY when none is
	/// given), reads the chalk and eraser brushes and picks colour numColore.
	/// </summary>
	private void Start()
	{
		telecamera = Camera.main;
		diagonaleSchermo = (int)Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height);
		if (foglioTemporaneo == null) foglioTemporaneo = new Texture2D(dimensioneFoglioX, dimensioneFoglioY);
		resX = foglioTemporaneo.width;
		resY = foglioTemporaneo.height;
		gessoPixel = pennelloGesso.GetPixels();
		resXpennello = pennelloGesso.width;
		resYpennello = pennelloGesso.height;
		cancellino = pennelloCancellino.GetPixels32();
		resXpennelloCanc = pennelloCancellino.width;
		resYpennelloCanc = pennelloCancellino.height;
		colore = colori[numColore];
		materialeFoglio.mainTexture = foglioTemporaneo;
		rend.material = materialeFoglio;
		DisegnaSfondo();
	}

	/// <summary>
	/// A clean sheet in coloreFoglio; on the fogged glass the background behind it is one of
	/// sfondoVetro at random.
	/// </summary>
	private void DisegnaSfondo()
	{
		coloriSullaTela = new Color[resX * resY];
		for (int i = 0; i < coloriSullaTela.Length; i++) coloriSullaTela[i] = coloreFoglio;
		if (vetroAppannato)
		{
			caso = Random.Range(0, sfondoVetro.Length);
			materialeSfondo.mainTexture = sfondoVetro[caso];
		}
		foglioTemporaneo.SetPixels(coloriSullaTela);
		foglioTemporaneo.Apply();
	}

	/// <summary>
	/// The finger on the sheet paints (or erases) under it, filling the gap from the last frame
	/// with a stamp every raggio / precisione pixels; a touch sounds, and so does a stroke that
	/// turns by more than sogliaCambioDirezione degrees once longer than magnitudeStriscia.
	/// </summary>
	private void Update()
	{
		Touch[] tocchi = InputUtil.touches;
		RaycastHit hit;
		if (tocchi.Length == 0 || tocchi[0].phase == TouchPhase.Ended || tocchi[0].phase == TouchPhase.Canceled
			|| !Physics.Raycast(telecamera.ScreenPointToRay(tocchi[0].position), out hit, Mathf.Infinity, layerMask))
		{
			mosso = false;
			return;
		}
		Bounds foglio = meshCollider.bounds;
		Vector2 pixel = new Vector2((hit.point.x - foglio.min.x) / foglio.size.x * resX, (hit.point.y - foglio.min.y) / foglio.size.y * resY);
		(gomma ? cursoreCancellino : cursorePennello).transform.position = hit.point;

		if (!mosso)
		{
			Paint((int)pixel.x, (int)pixel.y);
			AudioManager.Instance.Play(gomma ? suonoCancellino : suonoTocco);
			if (vibrazione) VibrationManager.instance.VibraLight();
			oldDelta = Vector2.zero;
		}
		else
		{
			Vector2 delta = pixel - pixelUV;
			int passi = Mathf.Max(1, Mathf.CeilToInt(delta.magnitude * precisione / Mathf.Max(1, raggio)));
			for (int i = 1; i <= passi; i++)
			{
				Vector2 punto = Vector2.Lerp(pixelUV, pixel, (float)i / passi);
				Paint((int)punto.x, (int)punto.y);
			}
			if (delta.magnitude > magnitudeStriscia && Vector2.Angle(delta, oldDelta) > sogliaCambioDirezione)
			{
				AudioManager.Instance.Play(gomma ? suonoCancellino : suonoStriscia);
				oldDelta = delta;
			}
		}
		pixelUV = pixel;
		hitPrima = hit;
		mosso = true;
		foglioTemporaneo.SetPixels(coloriSullaTela);
		foglioTemporaneo.Apply();
	}

	public void CambiaColore(int indiceColore)
	{
		numColore = indiceColore;
		colore = colori[indiceColore];
		gomma = false;
		cursorePennello.SetActive(true);
		cursoreCancellino.SetActive(false);
	}

	public void Cancellino()
	{
		gomma = true;
		cursorePennello.SetActive(false);
		cursoreCancellino.SetActive(true);
	}

	/// <summary>
	/// Stamps the brush centred on the sheet's pixel (x, y): the chalk in colore, or the eraser in
	/// coloreFoglio, each brush pixel as strong as its alpha.
	/// </summary>
	private void Paint(int x, int y)
	{
		int larghezza = gomma ? resXpennelloCanc : resXpennello;
		int altezza = gomma ? resYpennelloCanc : resYpennello;
		Color tinta = gomma ? (Color)coloreFoglio : colore;
		for (int by = 0; by < altezza; by++)
			for (int bx = 0; bx < larghezza; bx++)
			{
				int px = x - larghezza / 2 + bx, py = y - altezza / 2 + by;
				if (px < 0 || py < 0 || px >= resX || py >= resY) continue;
				float alfa = gomma ? cancellino[by * larghezza + bx].a / 255f : gessoPixel[by * larghezza + bx].a;
				coloriSullaTela[py * resX + px] = Color.Lerp(coloriSullaTela[py * resX + px], tinta, alfa);
			}
	}

	public void CancellaCanvas()
	{
		DisegnaSfondo();
	}

	public GameObject cursorePennello;

	public GameObject cursoreCancellino;

	public Texture2D pennelloCancellino;

	public Texture2D pennelloAppannato;

	public Texture2D pennelloGesso;

	public LayerMask layerMask;

	public bool vibrazione;

	/// <summary>
	/// Sheet size is split into separate X and Y integers.
	/// </summary>
	public int dimensioneFoglioX;

	public int dimensioneFoglioY;

	public bool vetroAppannato;

	public bool gomma;

	public bool gommaAppannato;

	/// <summary>
	/// Color32 buffers hold one byte per channel, while the Color arrays hold floats; keep each
	/// buffer's type when converting.
	/// </summary>
	private Color32[] cancellino;

	private Color32[] gesso;

	private Color[] gessoPixel;

	private Color32[] appanno;

	private int resX;

	private int resY;

	private int resXpennello;

	private int resYpennello;

	private int resXpennelloCanc;

	private int resYpennelloCanc;

	private int resXpennelloCanc1;

	private int resYpennelloCanc1;

	public int precisione;

	public int modificatorePrecisione;

	public int raggio;

	public int numColore;

	/// <summary>
	/// Palette of Color32 entries, alongside a separate Color field.
	/// </summary>
	public Color32[] colori;

	public Color colore;

	public Color32 coloreFoglio;

	private Camera telecamera;

	public Texture2D[] tex;

	public MeshCollider meshCollider;

	public Renderer rend;

	private RaycastHit hitPrima;

	private Vector2 pixelUV;

	public AudioClip[] suonoTocco;

	public AudioClip[] suonoStriscia;

	public AudioClip[] suonoCancellino;

	private Vector2 oldDelta;

	public float sogliaCambioDirezione;

	public float magnitudeStriscia;

	private bool mosso;

	private int diagonaleSchermo;

	public Texture2D[] riferimentoVetro;

	public Texture2D[] sfondoVetro;

	private Color32[] originalGesso;

	private int caso;

	public Material materialeFoglio;

	public Material materialeSfondo;

	/// <summary>
	/// The Header only groups the Inspector field below; it does not make the texture nullable in
	/// code.
	/// </summary>
	[Header("Optional")]
	[Space(10f)]
	public Texture2D foglioTemporaneo;

	private Color32[] coloriDaMettere;

	private Color[] coloriSullaTela;

	private bool framePari;
}
