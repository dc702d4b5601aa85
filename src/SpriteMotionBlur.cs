using UnityEngine;

// Token: 0x0200012C RID: 300
public class SpriteMotionBlur : MonoBehaviour
{
	/// <summary>
	/// Size of the sample arrays; no method shown reads or checks it.
	/// </summary>
	public int numeroSamples;

	/// <summary>
	/// Paired with timerSampling; no method shown uses either field.
	/// </summary>
	public float frequenzaSampling;

	public bool posizione;

	public bool scala;

	public bool rotazione;

	public bool disegnaSopra;

	/// <summary>
	/// Kept beside disegnaSopra, which suggests change checks against the previous value; no shown
	/// method compares the two.
	/// </summary>
	private bool disegnaSopraOld;

	private SpriteRenderer mySpriteRenderer;

	private Sprite mySprite;

	private Transform myTransform;

	private GameObject[] samplesObj;

	private SpriteRenderer[] samplesSpriteRenderer;

	private Transform[] samplesTransform;

	/// <summary>
	/// One entry per sample is expected, but no shown method fills this array.
	/// </summary>
	private Tween[] tweenScomparsa;

	private Vector3 posizioneAttuale;

	private Vector3 scalaAttuale;

	private Quaternion rotazioneAttuale;

	private Color coloreAttuale;

	/// <summary>
	/// Values from the last sample, next to the current ones in posizioneAttuale and the others
	/// below.
	/// </summary>
	private Vector3 posizioneOld;

	private Vector3 scalaOld;

	private Quaternion rotazioneOld;

	private Color coloreOld;

	/// <summary>
	/// The three accumulators are declared but never updated by the shown methods.
	/// </summary>
	private float distanzaPercorsa;

	private float scalaPercorsa;

	private float rotazionePercorsa;

	private float timerSampling;

	private GameObject spriteContainer;

	/// <summary>
	/// Hidden from the inspector but public, so other scripts can read or set it.
	/// </summary>
	[HideInInspector]
	public bool inizializzato;

	/// <summary>
	/// Each should flag pairs with the stored value after it; no shown method sets or applies
	/// either.
	/// </summary>
	private bool shouldImpostarePosizione;

	private Vector3 posizioneDaImpostare;

	private bool shouldImpostareScala;

	private Vector3 scalaDaImpostare;

	private bool shouldImpostareRotazione;

	private Quaternion rotazioneDaImpostare;

	// Token: 0x06000935 RID: 2357
	private void Start()
	{
	}

	// Token: 0x06000936 RID: 2358
	private void IstanziaOggettiSample()
	{
	}

	// Token: 0x06000937 RID: 2359
	private void Update()
	{
	}

	// Token: 0x06000938 RID: 2360
	public void DistruggiSamples()
	{
	}

	// Token: 0x06000939 RID: 2361
	public void DisattivaSamples()
	{
	}

	// Token: 0x0600093A RID: 2362
	public void ImpostaPosizioneSamples(Vector3 posizione)
	{
	}

	// Token: 0x0600093B RID: 2363
	public void ImpostaScalaSamples(Vector3 scala)
	{
	}

	// Token: 0x0600093C RID: 2364
	public void ImpostaRotazioneSamples(Quaternion rotazione)
	{
	}

	// Token: 0x0600093D RID: 2365
	private void OnEnable()
	{
	}

	// Token: 0x0600093E RID: 2366
	private void OnDisable()
	{
	}

	// Token: 0x0600093F RID: 2367
	private void AggiornaSortingOrder()
	{
	}

	// Token: 0x06000940 RID: 2368
	private void AggiornaColori()
	{
	}
}
