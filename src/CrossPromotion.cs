public class CrossPromotion : UnityEngine.MonoBehaviour {
	public int accensioniNecessarie; // 0x18
	public GiocoMoreGames[] listaGiochi; // 0x20
	public UnityEngine.GameObject interfaccia; // 0x28
	public VideoStreaming video; // 0x30
	public Scritta scrittaNomeGioco; // 0x38
	/// <summary>
	/// Serialized yet ReadOnly, so the Inspector shows the chosen game without letting it be edited
	/// there.
	/// </summary>
	[UnityEngine.SerializeField]
	[ReadOnly]
	public GiocoMoreGames giocoDaPubblicizzare; // 0x40

	/// <summary>
	/// When called with no argument, accensioniGiaFatte defaults to 0.
	/// </summary>
	public void MostraAppCrossPromotion(int accensioniGiaFatte = 0) {
		if (accensioniGiaFatte < accensioniNecessarie) return;
		// The first game of the list that is not this app and that the device can run.
		giocoDaPubblicizzare = System.Array.Find(listaGiochi, g => g.bundleId != UnityEngine.Application.identifier && g.ControllaSeRequisitiOK());
		if (giocoDaPubblicizzare == null) return;
		scrittaNomeGioco.ChangeText(giocoDaPubblicizzare.titoloGioco);
		UnityEngine.PlayerPrefs.SetString(ConstValue.videoLink, giocoDaPubblicizzare.urlVideoClip);
		interfaccia.SetActive(true);
		video.Play();
	}
	public void BottoneNonMiInteressaPremuto() {
		interfaccia.SetActive(false);
	}
	public void BottoneGuardaAppPremuto() {
		UnityEngine.Application.OpenURL(giocoDaPubblicizzare.linkAndroid);
		interfaccia.SetActive(false);
	}
}
