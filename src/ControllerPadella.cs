/*
 * Runs a pan-and-egg sequence. The drawing component calls Inizializza, and once its white
 * coverage reaches sogliaImburrato, PadellaImburrata marks the pan as buttered, this happens only
 * once. It then starts AlzaPadella, which waits 0.2 s, lifts the butter and starts RompiUovo
 * alongside a loop that pushes the butter away from the pan. RompiUovo restarts the egg's cooking,
 * slides the shell and hands it to physics, then swaps the whole egg for the soft one. Meanwhile
 * Update moves cotturaUovo toward 1 and tints the pan's centre from raw to cooked colours, and
 * Resetta restores these states so the sequence can run again.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public partial class ControllerPadella : MonoBehaviour
{
    /// <summary>
    /// Compared with the share of white that scriptCheDisegna reports; reaching it butters the pan.
    /// </summary>
    [Header("Padella")]
	public float sogliaImburrato;

    public float massimoImburrato;

	/// <summary>
	/// Seconds for cotturaUovo to go from 0 to 1, since each frame adds deltaTime divided by this;
	/// for example, 4 gives 0.25 per second.
	/// </summary>
	public float velocitaCottura;
	
	[Header("Suoni")] 

	public AudioClip suonoCompletato;

    public AudioClip suonoUovoRotto;
    
    public AudioSource suonoSfrigolio;
    
    public ParticleSystem particelleUovo;

	public Material materialePadellaCentro;

	public Material materialeAlbume;

	public Material materialeTuorlo;

	public GameObject uovoGuscio;

	public GameObject uovoIntero;

	public GameObject uovoMolle;

	public GameObject uovoGuscioSu;

	public GameObject uovoGuscioGiu;

	public Transform posizioneInizialeGuscioUovo;

	public Transform posizioneFinaleGuscioUovo;

	public Transform posizioneUovoInPadella;

	public DynamicBone scriptOssa;

	public Rigidbody panettoRigid;

	public Transform rotazionePernoAlzato;

	public GameObject perno;

	public GameObject panetto;

	public Transform meshPanetto;

	public CameraDrawTexture scriptCheDisegna;

    public bool padellaImburrata;

    public bool uovoCotto;

    public float cotturaUovo;

	public Transform posizioneInizialePanetto;

	private Quaternion rotazionePernoIniziale;

	[SerializeField]
	[Inspector.ButtonInspector(Name = "Resetta")]
	private bool inspector_bottone_44;

	private void Start()
	{
		// Resetta brings the lifted pivot back to this rotation.
		this.rotazionePernoIniziale = this.rotazionePernoAlzato.rotation;
    }

    /// <summary>
    /// The drawing's hook, raised each time it reads its texture back: once the butter covers
    /// sogliaImburrato of the pan, the pan is buttered.
    /// </summary>
    public void Inizializza(RenderTexture renderTexture)
    {
        if (this.scriptCheDisegna.PercentualeColore(Color.white) >= this.sogliaImburrato)
        {
            this.PadellaImburrata();
        }
    }

    private void Update()
    {
        if (this.padellaImburrata)
        {
            // The check comes before the increment, so the last step can leave cotturaUovo
            // slightly above 1.
            if (this.cotturaUovo<1)
            {
                this.cotturaUovo += Time.deltaTime / this.velocitaCottura;
            }
            // The square root makes the white change fastest at first: cotturaUovo 0.25 already
            // gives a blend of 0.5.
            this.materialePadellaCentro.SetColor("_ColoreUovoAlbume", Color.Lerp(this.materialeAlbume.GetColor("_ColoreCruda"), this.materialeAlbume.GetColor("_Colore"), Mathf.Pow(this.cotturaUovo, 0.5f)));
            // The yolk factor is scaled by 1 plus Time.time mod 2, a value in [1, 2), so it pulses
            // and reaches full colour sooner. For example, 0.5 times 1.5 gives 0.75, whose root is
            // about 0.87, and Color.Lerp clamps anything above 1.
            this.materialePadellaCentro.SetColor("_ColoreUovoTuorlo", Color.Lerp(this.materialeTuorlo.GetColor("_ColoreCruda"), this.materialeTuorlo.GetColor("_Colore1"), Mathf.Pow((this.cotturaUovo * (1 + (Time.time % 2))), 0.5f)));
        }
    }

    private void PadellaImburrata()
    {
        // Inizializza fires on every readback while coverage stays high, so without this guard the
        // sounds and coroutine would start again each time.
        if (!this.padellaImburrata)
        {
            this.padellaImburrata = true;

            // The VolumeSuoni preference is stored on a 0 to 100 scale with a default of 50, which
            // gives a volume of 0.5.
            if (this.suonoCompletato) AudioSource.PlayClipAtPoint(this.suonoCompletato, this.transform.position, PlayerPrefs.GetFloat("VolumeSuoni", 50f) / 100f);
            
            this.suonoSfrigolio.enabled = true;

            this.StartCoroutine(this.AlzaPadella());
        }
    }

    private System.Collections.IEnumerator RompiUovo()
	{
		// Cooking restarts from zero here, so the Update tint begins raw when the egg breaks.
		this.UovoCotto();

        if (this.suonoUovoRotto) AudioSource.PlayClipAtPoint(this.suonoUovoRotto, this.transform.position, PlayerPrefs.GetFloat("VolumeSuoni", 50f) / 100f);

        this.scriptCheDisegna.enabled = false;

        this.StopCoroutine("RemoveTrace");

        this.particelleUovo.Play();

        this.uovoGuscio.SetActive(true);

		Rigidbody rigidGuscioSu = this.uovoGuscioSu.GetComponent<Rigidbody>();

		Rigidbody rigidGuscioGiu = this.uovoGuscioGiu.GetComponent<Rigidbody>();

		float t = Time.time;

		Vector3 position = this.posizioneInizialeGuscioUovo.position;

		// Over 0.4 s the upper shell moves linearly from its start to its end point, so at 0.2 s
		// it is halfway.
		while (Time.time - t < 0.4f)
		{
			this.uovoGuscioSu.transform.position = Vector3.Lerp(position, this.posizioneFinaleGuscioUovo.position, (Time.time - t) / 0.4f);

			yield return new WaitForEndOfFrame();
		}

		// Snaps the shell to the exact end, since the last frame of the loop stops short of the
		// full blend.
		this.uovoGuscioSu.transform.position = this.posizioneFinaleGuscioUovo.position;

		// Turning kinematic off hands the shell to physics only after the scripted slide.
		rigidGuscioSu.isKinematic = false;

		yield return new WaitForSeconds(0.1f);

		this.scriptOssa.enabled = true;

		this.scriptOssa.man.enabled = true;

		yield return new WaitForSeconds(0.3f);

		// After a further 0.3 s the whole egg gives way to the soft one, and the lower shell is
		// placed where the upper one ended before it too is released.
		this.uovoIntero.SetActive(false);

		this.uovoMolle.SetActive(true);

		this.uovoGuscioGiu.transform.position = this.uovoGuscioSu.transform.position;

		rigidGuscioGiu.isKinematic = false;

		yield break;
	}

	/// <summary>
	/// The egg is in the pan: its cooking starts from raw.
	/// </summary>
	private void UovoCotto()
	{
		this.uovoCotto = true;
		this.cotturaUovo = 0f;
	}

	private System.Collections.IEnumerator AlzaPadella()
	{
		this.perno.SetActive(false);

		// t marks the start for the 4 s limit, and t2 times the initial 0.2 s wait.
		float t = Time.time;

		float t2 = Time.time;

		while (Time.time - t2 < 0.2f)
		{
			yield return new WaitForEndOfFrame();
		}

		this.panetto.transform.position += new Vector3(0f, 0.3f, 0f);

		this.rotazionePernoAlzato.gameObject.SetActive(false);

		this.panettoRigid.angularVelocity = new Vector3(0f, 0f, 0f);

		this.panettoRigid.angularVelocity = new Vector3(0f, 0f, 0f);

        // RompiUovo runs alongside the push loop below rather than after it.
        this.StartCoroutine(this.RompiUovo());

		// Because the limit counts from t, it includes the 0.2 s wait, which leaves about 3.8 s of
		// pushing unless scriptOssa.illecco ends the loop first.
		while (!this.scriptOssa.illecco && Time.time - t < 4f)
		{
			Vector3 direzione = (this.panettoRigid.transform.position - this.transform.position) / (this.panettoRigid.transform.position - this.transform.position).magnitude;
			
			// The push grows with the z distance between butter and pan. At 0.5 units apart and 60
			// fps, it adds about 0.83 units of force per frame.
			this.panettoRigid.AddForce(direzione * Mathf.Abs(this.transform.position.z - this.panettoRigid.transform.position.z) * 100f * Time.deltaTime);

			yield return new WaitForEndOfFrame();
		}

		yield break;
	}

    public void Resetta()
    {
        this.padellaImburrata = false;

        this.uovoCotto = false;

        this.cotturaUovo = 0f;

        this.suonoSfrigolio.enabled = false;

		MeshRenderer rendererPadella = this.scriptCheDisegna.gameObject.GetComponent<MeshRenderer>();

		// Only the first material named "PadellaSotto (Instance)" has its _Cottura cleared; Unity
		// adds that suffix to the copies returned by materials.
		foreach (Material material in rendererPadella.materials)
		{
			if (material.name == "PadellaSotto (Instance)")
			{
				if (material.HasProperty("_Cottura"))
				{
					material.SetFloat("_Cottura", 0f);
				}
				break;
			}
		}

		this.rotazionePernoAlzato.rotation = this.rotazionePernoIniziale;

		this.uovoGuscio.SetActive(false);

		this.scriptOssa.man.enabled = false;

		this.materialePadellaCentro.SetColor("_ColoreUovoAlbume", this.materialeAlbume.color);

		this.materialePadellaCentro.SetColor("_ColoreUovoTuorlo", this.materialeTuorlo.color);

		this.scriptCheDisegna.EliminaTraccia();

		this.panettoRigid.Sleep();

		this.scriptCheDisegna.gameObject.SetActive(true);

		this.scriptCheDisegna.enabled = true;

		this.uovoMolle.SetActive(false);

		this.uovoIntero.SetActive(true);

		this.uovoGuscioSu.transform.position = this.posizioneInizialeGuscioUovo.position;

		this.uovoGuscioGiu.transform.position = this.posizioneInizialeGuscioUovo.position;

		// Shells go back to kinematic so they stay at the start point until RompiUovo releases
		// them.
		this.uovoGuscioSu.GetComponent<Rigidbody>().isKinematic = true;

		this.uovoGuscioGiu.GetComponent<Rigidbody>().isKinematic = true;

		this.scriptOssa.enabled = false;

		this.scriptOssa.ResetSecondo();

		if (this.scriptOssa.particleToSpawn != null)
		{
			// Enumerating a Transform yields its direct children, so each spawned child is
			// destroyed while the parent stays.
			foreach (object obj in this.scriptOssa.particleToSpawn.transform)
			{
				Transform particella = (Transform)obj;

				Destroy(particella.gameObject);
			}
		}

		this.scriptOssa.objectToSpawnCreated = false;

		this.panetto.transform.position = this.posizioneInizialePanetto.position;

        this.transform.localScale = new Vector3(0.12f, 0.12f, 0.12f);

        // After this, the next Resetta restores the pivot to identity instead of to the rotation
        // saved in Start.
        this.rotazionePernoIniziale = new Quaternion(0f, 0f, 0f, 1f);

        this.perno.SetActive(true);
    }
}
