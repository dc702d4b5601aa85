using System;
using UnityEngine;

public partial class ControllerSoapCut : MonoBehaviour
{
	public void ImpostaGravita(Vector3 accelerazione)
	{
		// Gravity is scaled tilt, so a zero potenzaGravita gives no gravity at all.
		Physics.gravity = accelerazione * this.potenzaGravita;
	}

	private void CreaCubetto()
	{
		// Only one piece is spawned at a time; while the coroutine runs, further calls are
		// ignored.
		if (!this.isCreatingCubetto)
		{
			base.StartCoroutine(this.CreaCubettoCoroutine());
		}
	}

	public void QuadrottoTagliato()
	{
	}

	public void ResettaSaponetta()
	{
		// Type 0 resets through a coroutine and returns, so the counters and flags below are not
		// touched on this path.
		if (this.tipoSaponetta == 0)
		{
			base.StartCoroutine("ResettaSaponettaCoroutine");
			return;
		}
		this.DistruggiSaponetta();
		// Centers the bar on the origin: for dimensioneX = 4 the X offset is (4 - 1) / 2 + 0.5 =
		// 2.
		this.offset = new Vector3(((float)this.dimensioneX - 1f) / 2f + 0.5f, ((float)this.dimensioneY - 1f) / 2f + 0.5f, ((float)this.dimensioneZ - 1f) / 2f + 0.5f);
		// Cut counters restart at zero for every new bar.
		this.quadrottiTagliati = 0;
		this.strisceTagliate = 0;
		// Tapping is allowed again and the reset flag is cleared only after the old pieces are
		// removed.
		this.canTap = true;
		this.isResettando = false;
	}

	public void DistruggiSaponetta()
	{
		while (this.containerSaponetta.childCount > 0)
		{
			UnityEngine.Object.Destroy(this.containerSaponetta.GetChild(0).gameObject);
			// Destroy only takes effect at the end of the frame, so the child is also detached
			// here; otherwise childCount never drops and the loop never ends.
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

	public Transform containerSaponetta;

	private Vector3 offset;

	private int quadrottiTagliati;

	private int strisceTagliate;

	public bool canTap;

	private bool isResettando;

	private bool isCreatingCubetto;

	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_21;
}
