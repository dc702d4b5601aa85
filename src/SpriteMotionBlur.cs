/*
 * A Unity component whose public fields (a sample count, a sampling frequency, and flags for
 * position, scale, rotation and drawing on top) are serialized and editable in the Inspector,
 * while its private state fields are not saved with the object.
 */
using UnityEngine;

public class SpriteMotionBlur : MonoBehaviour
{
	public int numeroSamples;

	public float frequenzaSampling;

	public bool posizione;

	public bool scala;

	public bool rotazione;

	public bool disegnaSopra;

	/// <summary>
	/// Private and without SerializeField, so Unity does not serialize it and it starts false on
	/// every new instance.
	/// </summary>
	private bool disegnaSopraOld;

	private SpriteRenderer mySpriteRenderer;

	private Sprite mySprite;

	private Transform myTransform;

	private GameObject[] samplesObj;

	private SpriteRenderer[] samplesSpriteRenderer;

	private Transform[] samplesTransform;

	private Tween[] tweenScomparsa;

	private Vector3 posizioneAttuale;

	private Vector3 scalaAttuale;

	private Quaternion rotazioneAttuale;

	private Color coloreAttuale;

	private Vector3 posizioneOld;

	private Vector3 scalaOld;

	private Quaternion rotazioneOld;

	private Color coloreOld;

	private float distanzaPercorsa;

	private float scalaPercorsa;

	private float rotazionePercorsa;

	private float timerSampling;

	private GameObject spriteContainer;

	/// <summary>
	/// HideInInspector only removes the field from the Inspector; since it is public, Unity still
	/// serializes its value with the scene or prefab.
	/// </summary>
	[HideInInspector]
	public bool inizializzato;

	private bool shouldImpostarePosizione;

	private Vector3 posizioneDaImpostare;

	private bool shouldImpostareScala;

	private Vector3 scalaDaImpostare;

	private bool shouldImpostareRotazione;

	private Quaternion rotazioneDaImpostare;

	private void Start()
	{
	}

	private void IstanziaOggettiSample()
	{
	}

	private void Update()
	{
	}

	public void DistruggiSamples()
	{
	}

	public void DisattivaSamples()
	{
	}

	public void ImpostaPosizioneSamples(Vector3 posizione)
	{
	}

	public void ImpostaScalaSamples(Vector3 scala)
	{
	}

	public void ImpostaRotazioneSamples(Quaternion rotazione)
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void AggiornaSortingOrder()
	{
	}

	private void AggiornaColori()
	{
	}
}
