using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// One card of the showcase: title, streamed preview video shown on rawImage, and a link to open.
/// </summary>
public class SchedaMoreGames : MonoBehaviour {
	public Text scrittaTitolo;
	public VideoPlayer videoPlayer;
	public VideoStreaming videoStreaming;
	public RawImage rawImage;
	public ApriLinkUrl scriptLinkUrl;

	/// <summary>
	/// Shown read-only in the inspector.
	/// </summary>
	[ReadOnly] public bool isPlaying;
	/// <summary>
	/// Remembers playback state across a pause so Riprendi can restore it.
	/// </summary>
	[HideInInspector] public bool wasPlaying;

	GiocoMoreGames gioco;

	/// <summary>
	/// Title, thumbnail and store links of the game.
	/// </summary>
	public void Inizializza(GiocoMoreGames gioco) {
		this.gioco = gioco;
		scrittaTitolo.text = gioco.titoloGioco;
		rawImage.texture = gioco.thumbnail;
		scriptLinkUrl.diversificaUrl = true;
		scriptLinkUrl.urlAndroid = gioco.linkAndroid;
		scriptLinkUrl.urlIOS = gioco.linkIOS;
	}

	/// <summary>
	/// Streams the game's video, or plays the clip kept in the app when offline.
	/// </summary>
	public void InizializzaVideo() {
		if (gioco.videoClip != null && Application.internetReachability == NetworkReachability.NotReachable)
			videoPlayer.clip = gioco.videoClip;
		else
			videoPlayer.url = gioco.urlVideoClip;
		videoPlayer.Play();
		isPlaying = true;
	}

	public void Riprendi() {
		if (!wasPlaying) return;
		videoPlayer.Play();
		isPlaying = true;
	}

	public void Pausa() {
		wasPlaying = isPlaying;
		videoPlayer.Pause();
		isPlaying = false;
	}
}
