/*
 * Drives a steamy window: a 0 to 1 temperature sets the glass shader, the steam particles, a
 * boiling sound, a degree label and the border mood. Touches spawn pooled cleaning marks, tilting
 * turns the camera behind the glass, and taps step through the panorama textures.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerVetro : MonoBehaviour
{
	[Header("Emissione di Vapore")]
	public Transform telecamera;
	public float potenzaTilt;
	public PoolSystem poolTocchiPulizia;
	public Material materialeRitornaSporco;
	public ParticleSystem vapore;
	public Text scrittaGradi;
	public Texture[] listaPanorami;
	public int panoramaCorrente;
	public AudioSource suonoBollore;
	private ParticleSystem.EmissionModule mainVapore;
	[Header("Materiale")]
	public Material materialeFinestra;
	[ButtonInspector]
	[SerializeField] bool inspector_bottone_23;
	
  

	private void Start()
    {
        mainVapore = vapore.emission;
    }

    /// <summary>
    /// The index advances before the texture is set, so index 0 is only the starting view. When the
    /// last index is shown, the BoxCollider is switched off: with three panoramas, the second call
    /// shows index 2 and disables it.
    /// </summary>
    public void ProssimoPanorama()
	{
		panoramaCorrente++;
		materialeFinestra.SetTexture("_PanoramaReale", listaPanorami[panoramaCorrente]);
		
		if (panoramaCorrente == listaPanorami.Length-1)
		{
			GetComponent<BoxCollider>().enabled = false;
		}
		
	}

	public void Inizializza(RenderTexture renderTexture)
	{
		materialeFinestra.SetTexture("RiflessoFinale", renderTexture);
	}

	/// <summary>
	/// Tilting the device turns the view behind the glass by potenzaTilt degrees per unit of tilt.
	/// </summary>
	public void OnMuovi(Vector3 accelerazione)
	{
		telecamera.localEulerAngles = new Vector3(-accelerazione.y, accelerazione.x, 0f) * potenzaTilt;
	}

	public void OnPress(Tocco tocco)
	{
		poolTocchiPulizia.Istanzia(tocco.posizioneMondo);
	}
	public void CambiaTemperatura(float temperatura)
	{
		float val = temperatura;
		// Values outside 0 to 1 are clamped before they reach the shader and every threshold
		// below.
		val = Mathf.Clamp01(val);
		materialeFinestra.SetFloat("_Temperatura", val);
		if (val < 0.95f)
		{
			var main = vapore.main;
			main.loop = true;
			var emission = vapore.emission;
			// At val 0.5 the steam rate is 32 per second and the label reads 50°C, while 0.94
			// gives (int)75.2 + 10 = 85°C.
			emission.rateOverTime = 7+ 50*val;
			scrittaGradi.text = ((int)(val * 80) + 10) + "°C";
			
			if (!vapore.isPlaying)
				vapore.Play();
			if (!suonoBollore.isPlaying)
				suonoBollore.Play();

			if (val < 0.9f)
				BordoLimite.instance.ColoraBordiSurprised();
		}
		else
		{
            if (suonoBollore.isPlaying)
                suonoBollore.Stop();
			BordoLimite.instance.ColoraBordiPerplexed();
			BordoLimite.instance.TogliMostraCanvas();
			scrittaGradi.text = "";
			var main = vapore.main;
            // With looping off, the steam already emitted runs out instead of being cut off.
            main.loop = false;
        }
    }
}
