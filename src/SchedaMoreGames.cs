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

	public void Inizializza(GiocoMoreGames gioco) {}

	public void InizializzaVideo() {}

	public void Riprendi() {}

	public void Pausa() {}
}
