/*
 * Builds a soap bar from small pieces under a container Transform, counts the pieces cut from it,
 * and clears and rebuilds it. CreaCubetto starts a coroutine that reads the size and colour for
 * tipoSaponetta, centres the grid and instantiates one layer of pieces per frame, choosing corner,
 * edge or centre prefabs and rotations by position. QuadrottoTagliato counts cuts and, once every
 * piece is cut, calls ResettaSaponetta. For type 0 that waits a second, then destroys and
 * rebuilds; for other types it clears at once without rebuilding. The flags isCreatingCubetto,
 * isResettando and canTap keep builds and resets from overlapping and gate tapping.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class ControllerSoapCut : MonoBehaviour
{
	public void ImpostaGravita(Vector3 accelerazione)
	{
		// Physics.gravity is global to the scene, so this affects every rigidbody; for example,
		// (0,-1,0) with potenzaGravita 9.81 gives (0,-9.81,0).
		Physics.gravity = accelerazione * this.potenzaGravita;
	}

	private void CreaCubetto()
	{
		// A second coroutine running alongside the first would build a duplicate set of pieces.
		if (!this.isCreatingCubetto)
		{
			base.StartCoroutine(this.CreaCubettoCoroutine());
		}
	}

	/// <summary>
	/// Builds the bar of the current type, dimensioneX x dimensioneY x dimensioneZ pieces of
	/// dimensioneQuadrotto centred on the container, one layer a frame: corner pieces at the
	/// corners, edge pieces along the edges, centre pieces elsewhere, each turned by its marker.
	/// </summary>
	private IEnumerator CreaCubettoCoroutine()
	{
		this.isCreatingCubetto = true;
		// tipoSaponetta must be a valid index into both dimensioniSaponetta and coloriSaponetta;
		// the casts below truncate fractional sizes.
		Vector3 dimensioni = this.dimensioniSaponetta[this.tipoSaponetta];
		this.dimensioneX = (int)dimensioni.x;
		this.dimensioneY = (int)dimensioni.y;
		this.dimensioneZ = (int)dimensioni.z;
		// This equals half of each dimension: with dimensioneX 4, (4-1)/2+0.5 gives 2.
		this.offset = new Vector3(((float)this.dimensioneX - 1f) / 2f + 0.5f, ((float)this.dimensioneY - 1f) / 2f + 0.5f, ((float)this.dimensioneZ - 1f) / 2f + 0.5f);
		// A single copy is shared by every piece of this bar, so setting its colour leaves the
		// source asset unchanged.
		Material materiale = new Material(this.materialeSaponetta);
		materiale.color = this.coloriSaponetta[this.tipoSaponetta];
		for (int y = 0; y < this.dimensioneY; y++)
		{
			for (int x = 0; x < this.dimensioneX; x++)
			{
				for (int z = 0; z < this.dimensioneZ; z++)
				{
					// On an axis of size 1, both the min and max flags are true.
					bool xMin = x == 0, xMax = x == this.dimensioneX - 1, yMin = y == 0, yMax = y == this.dimensioneY - 1, zMin = z == 0, zMax = z == this.dimensioneZ - 1;
					bool bordoX = xMin || xMax, bordoY = yMin || yMax, bordoZ = zMin || zMax;
					GameObject prefab = this.prefabCentro;
					Transform rotazione = this.rotazioneDefault;
					if (bordoX && bordoY && bordoZ)
					{
						prefab = this.prefabVertice;
						// The index packs xMax as 1, yMax as 2 and zMax as 4, so the array order
						// matters; for example, xMax, yMin and zMax give 5, which is XmaxYminZmax.
						rotazione = new Transform[] { this.rotazioneVerticeXminYminZmin, this.rotazioneVerticeXmaxYminZmin, this.rotazioneVerticeXminYmaxZmin, this.rotazioneVerticeXmaxYmaxZmin,
							this.rotazioneVerticeXminYminZmax, this.rotazioneVerticeXmaxYminZmax, this.rotazioneVerticeXminYmaxZmax, this.rotazioneVerticeXmaxYmaxZmax }[(xMax ? 1 : 0) + (yMax ? 2 : 0) + (zMax ? 4 : 0)];
					}
					else if (bordoX && bordoY)
					{
						prefab = this.prefabLato;
						rotazione = yMin ? (xMin ? this.rotazioneSpigoloGiuOvest : this.rotazioneSpigoloGiuEst) : (xMin ? this.rotazioneSpigoloSuOvest : this.rotazioneSpigoloSuEst);
					}
					else if (bordoY && bordoZ)
					{
						prefab = this.prefabLato;
						rotazione = yMin ? (zMin ? this.rotazioneSpigoloGiuSud : this.rotazioneSpigoloGiuNord) : (zMin ? this.rotazioneSpigoloSuSud : this.rotazioneSpigoloSuNord);
					}
					else if (bordoX && bordoZ)
					{
						prefab = this.prefabLato;
						rotazione = zMax ? (xMin ? this.rotazioneSpigoloNordOvest : this.rotazioneSpigoloNordEst) : (xMin ? this.rotazioneSpigoloSudOvest : this.rotazioneSpigoloSudEst);
					}
					GameObject quadrotto = UnityEngine.Object.Instantiate<GameObject>(prefab, this.containerSaponetta);
					// With dimensioneX 4 and offset 2, x=0 lands at -1.5 and x=3 at +1.5 pieces,
					// which is symmetric about the container.
					quadrotto.transform.localPosition = (new Vector3((float)x, (float)y, (float)z) + Vector3.one * 0.5f - this.offset) * this.dimensioneQuadrotto;
					quadrotto.transform.rotation = rotazione.rotation;
					quadrotto.GetComponentInChildren<Renderer>().sharedMaterial = materiale;
				}
			}
			// Yielding after each y layer spreads instantiation over frames, so three layers take
			// three frames.
			yield return null;
		}
		// Tapping becomes possible only after the full bar exists; clearing isResettando here ends
		// the delayed reset path.
		this.canTap = true;
		this.isResettando = false;
		this.isCreatingCubetto = false;
	}

	/// <summary>
	/// The cut pieces fall for a second, then the bar is cleared and built anew.
	/// </summary>
	private IEnumerator ResettaSaponettaCoroutine()
	{
		this.isResettando = true;
		this.canTap = false;
		// This lets the cut pieces fall before they are destroyed; WaitForSeconds uses scaled
		// time.
		yield return new WaitForSeconds(1f);
		this.DistruggiSaponetta();
		this.quadrottiTagliati = 0;
		this.strisceTagliate = 0;
		this.CreaCubetto();
	}

	/// <summary>
	/// A piece fell off the bar: a cutting sound; every dimensioneX pieces make a strip, and once
	/// every piece is cut the bar is reset.
	/// </summary>
	public void QuadrottoTagliato()
	{
		this.quadrottiTagliati++;
		AudioManager.Instance.Play(this.suoni, 1f, 0.1f);
		// dimensioneX must be nonzero, because integer modulo by zero throws.
		if (this.quadrottiTagliati % this.dimensioneX == 0)
		{
			this.strisceTagliate++;
		}
		// isResettando stops a second reset while the one-second wait is running.
		if (this.quadrottiTagliati >= this.dimensioneX * this.dimensioneY * this.dimensioneZ && !this.isResettando)
		{
			this.ResettaSaponetta();
		}
	}

	public void ResettaSaponetta()
	{
		if (this.tipoSaponetta == 0)
		{
			base.StartCoroutine("ResettaSaponettaCoroutine");
			return;
		}
		this.DistruggiSaponetta();
		// The offset uses the dimensions of the last bar built.
		this.offset = new Vector3(((float)this.dimensioneX - 1f) / 2f + 0.5f, ((float)this.dimensioneY - 1f) / 2f + 0.5f, ((float)this.dimensioneZ - 1f) / 2f + 0.5f);
		this.quadrottiTagliati = 0;
		this.strisceTagliate = 0;
		this.canTap = true;
		this.isResettando = false;
	}

	public void DistruggiSaponetta()
	{
		while (this.containerSaponetta.childCount > 0)
		{
			// Destroy only takes effect at the end of the frame, so the child would stay at index
			// 0.
			UnityEngine.Object.Destroy(this.containerSaponetta.GetChild(0).gameObject);
			// Detaching it lowers childCount, which is what lets the loop end.
			this.containerSaponetta.GetChild(0).SetParent(null);
		}
	}

	public GameObject telecamera;

	[Header("Parametri Fisica:")]
	public float potenzaGravita;

	public int tipoSaponetta;

	public Color[] coloriSaponetta;

	public Vector3[] dimensioniSaponetta;

	public float[] durezzaSaponetta;

	public Material materialeSaponetta;

	public GameObject prefabCentro;

	public GameObject prefabLato;

	public GameObject prefabVertice;

	public ColtelloSoapCut coltello;

	public float dimensioneQuadrotto;

	public int dimensioneX;

	public int dimensioneY;

	public int dimensioneZ;

	public AudioClip[] suoni;

	[Header("Parametri Rotazione:")]
	public Transform rotazioneDefault;

	public Transform rotazioneVerticeXminYminZmin;

	public Transform rotazioneVerticeXmaxYminZmin;

	public Transform rotazioneVerticeXminYmaxZmin;

	public Transform rotazioneVerticeXminYminZmax;

	public Transform rotazioneVerticeXmaxYmaxZmin;

	public Transform rotazioneVerticeXmaxYminZmax;

	public Transform rotazioneVerticeXminYmaxZmax;

	public Transform rotazioneVerticeXmaxYmaxZmax;

	[Space]
	public Transform rotazioneSpigoloGiuEst;

	public Transform rotazioneSpigoloGiuOvest;

	public Transform rotazioneSpigoloGiuSud;

	public Transform rotazioneSpigoloGiuNord;

	public Transform rotazioneSpigoloSuNord;

	public Transform rotazioneSpigoloSuEst;

	public Transform rotazioneSpigoloSuOvest;

	public Transform rotazioneSpigoloSuSud;

	[Space]
	public Transform rotazioneSpigoloNordOvest;

	public Transform rotazioneSpigoloNordEst;

	public Transform rotazioneSpigoloSudOvest;

	public Transform rotazioneSpigoloSudEst;

	/// <summary>
	/// This is the parent of every piece; DistruggiSaponetta empties it.
	/// </summary>
	public Transform containerSaponetta;

	/// <summary>
	/// Half the bar's size in pieces, which is subtracted so the grid centres on the container.
	/// </summary>
	private Vector3 offset;

	private int quadrottiTagliati;

	private int strisceTagliate;

	/// <summary>
	/// Set false during a reset and true once a build or immediate reset finishes.
	/// </summary>
	public bool canTap;

	private bool isResettando;

	private bool isCreatingCubetto;

	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_21;
}
