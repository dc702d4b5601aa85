using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

/// <summary>
/// Fields follow the methods; every method body here is empty, so the fields state only what the
/// Inspector configures.
/// </summary>
public class Pennello : MonoBehaviour
{
	private void Start()
	{
	}

	private void DisegnaSfondo()
	{
	}

	private void Update()
	{
	}

	public void CambiaColore(int num)
	{
	}

	public void Cancellino()
	{
	}

	private void Paint(int x, int y)
	{
	}

	public void CancellaCanvas()
	{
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
