using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Controller for the rotary phone scene; touch arrives through OnPress, OnKeep and OnRelease, and
/// tilt arrives through Accelera.
/// </summary>
public class ControllerTelefono : MonoBehaviour
{
	/// <summary>
	/// The Header is attached to this private serialized field, so the "Parametri da variare"
	/// heading appears above angoloAttuale in the inspector.
	/// </summary>
	[SerializeField]
	[ReadOnly]
	[Header("Parametri da variare")]
	private float angoloAttuale;

	public float angoloMinimo;

	public float angoloMassimo;

	public float deltaAngoloMassimo;

	public float velocitaLerpAngoloVoluto;

	public float velocitaRitorno;

	public float angoloVoluto;

	public Box boxDraggable;

	/// <summary>
	/// From here on, public fields fall under the editor-references heading in the inspector.
	/// </summary>
	[Header("Riferimenti Unity editor")]
	public Transform containerDial;

	public Transform dial;

	public AudioSource audioSourceRitorno;

	public AudioSource audioSourceAndata;

	public AudioSource audioSourceTuTuu;

	public AudioClip suonoPirulino;

	public Transform cornetta;

	public AudioClip suonoCornettaUp;

	public Transform inclinazioneMinima;

	public Transform inclinazioneMassima;

	public Transform pernoCamera;

	public Draggable draggable;

	public float inclinazione;

	/// <summary>
	/// Serialized only so it shows in the inspector; it stays private to other scripts.
	/// </summary>
	[SerializeField]
	[ReadOnly]
	private bool dialPreso;

	private float angoloVecchio;

	[ReadOnly]
	[SerializeField]
	private float angoloPreso;

	private bool isReturning;

	private float oldAngolo;

	private Vector3 posizioneCornettaIniziale;

	private bool oldCornettaAbbassata = false;

	public void Accelera(Vector3 accelerazione)
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void LateUpdate()
	{
	}

	public void OnPress(Tocco tocco)
	{
	}

	public void OnKeep(Tocco tocco)
	{
	}

	private float CalcolaAngolo(Vector3 posizione)
	{
        return 0f;
    }

	public void OnRelease(Tocco tocco)
	{
	}

	private void SetAngoloVoluto(float valore)
	{
	}

	private bool IsCornettaAbbassata()
    {
        return false;
    }
}
