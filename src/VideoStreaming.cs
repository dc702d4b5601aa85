using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoStreaming : MonoBehaviour
{

	[Header("Parametri Streaming")] public bool onStart;
	public bool usaAudio;
	[OnValueChanged("ApplicaThumbnail")] public Texture thumbnail;
	[Tooltip("Secondi di attesa prima di un timeout della richiesta di connessione")]
	public int timeOutRichiestaConnessione;
	[Tooltip("Secondi di attesa prima di mostrare il video")]
	public float delay;
	[EnableIf("usaAudio")] public AudioSource audioSource;
	public UnityEvent eventoOnPlay;

	[Header("Impostazioni video")]
	// Riferimento al componente RawImage dove verra' visualizzato il video
	public RawImage rawImage;

	// Riferimento al VideoPlayer che riproduce il video
	public VideoPlayer videoPlayer;

	[ButtonInspector]
	[EnableInPlayMode]
	[SerializeField]
	bool inspector_bottone_29;

	[ReadOnly] public bool inizializzato;
	Coroutine coroutinePlay;

	// Controller che si occupera' di seguire gli eventi della rete
	NetworkManager networkManager;

	// Se mi sto inizializzando
	[ReadOnly][SerializeField] bool isInizializzando;

	/*
	 * Inizializzazione del componente
	 */
	void Start()
	{
		if (onStart)
		{
			Play();
		}
	}

	/*
	 * Entry per mettere in play con una callback
	 */
	public void Play(System.Action callback = null)
	{
		coroutinePlay = StartCoroutine(PlayVideo(callback));
	}

	/*
	 * Attende il delay, avvia il video e poi lo visualizza
	 */
	IEnumerator PlayVideo(System.Action callback = null)
	{
		//Se il video e gia' stato inizializzato esci
		if (inizializzato)
		{
			//Se abbiamo una callback esegui
			if (callback != null)
			{
				callback();
			}
			yield break;
		}

		// Set before the delay, so a second Play during the wait runs its callback at once, before
		// the video is shown, instead of starting playback again.
		inizializzato = true;
		isInizializzando = true;

		//Abilita il video dopo un certo delay
		yield return new WaitForSeconds(delay);

		if (usaAudio)
		{
			videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
			videoPlayer.EnableAudioTrack(0, true);
			videoPlayer.SetTargetAudioSource(0, audioSource);
		}
		else
		{
			videoPlayer.audioOutputMode = VideoAudioOutputMode.None;
		}

		videoPlayer.url = PlayerPrefs.GetString(ConstValue.videoLink);

		videoPlayer.Play();

		//Scala il video
		while (rawImage.texture == null)
		{
			isInizializzando = false;

			//Se e' camparsa un'overlay
			if (OverlayInterface.isAnyActiveOverlay())
			{
				// Overlays are checked only while waiting for the texture: the player pauses, then
				// resumes once WaitWhile sees no active overlay.
				if (videoPlayer != null)
				{
					videoPlayer.Pause();
				}
				yield return new WaitWhile(OverlayInterface.isAnyActiveOverlay);
				if (videoPlayer != null)
				{
					videoPlayer.Play();
				}
			}
			
			yield return null;
		}

		assetBundleManager.instance.sceneManager.aggiornaResolution(rawImage);

		//Visualizza il video a tutto schermo
		while (rawImage.texture.width <= 0 || rawImage.texture.height <= 0)
		{
			// Waits until the texture has a valid size on both axes, whatever the video resolution.
			yield return null;
		}

		isInizializzando = false;
		
		// Callbacks fire only after both waits.
		callback?.Invoke();
		eventoOnPlay?.Invoke();
	}

	/// <summary>
	/// A video already started plays on when its object comes back.
	/// </summary>
	void OnEnable()
	{
		if (inizializzato && videoPlayer != null)
		{
			videoPlayer.Play();
		}
	}

	void Reset()
	{
		if (videoPlayer != null && !string.IsNullOrEmpty(PlayerPrefs.GetString("LINK_TO_VIDEO")))
		{
			videoPlayer.url = PlayerPrefs.GetString("LINK_TO_VIDEO");
		}
	}

	/*
	 * Applica la miniatura del video se specificata
	 */
	public void ApplicaThumbnail(Texture thumbnail = null)
	{
		if (videoPlayer == null || thumbnail == null)
		{
			return;
		}

		// thumbnail must be a RenderTexture; any other Texture makes this cast throw.
		videoPlayer.targetTexture = (RenderTexture)thumbnail;
	}
}
