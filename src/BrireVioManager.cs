using System;
using UnityEngine;

/// <summary>
/// Single shared instance that handles ads, coupons, logout and rating.
/// </summary>
public class BrireVioManager : Singleton<BrireVioManager>
{
	/// <summary>
	/// Shown only once initialization has completed.
	/// </summary>
	[Reordable]
	[HeaderStackable("Oggetti da mostrare quando app tutti inizializzato")]
	public GameObject[] oggettiDaMostrare;
	/// <summary>
	/// Hidden once initialization has completed.
	/// </summary>
	[Reordable]
	[HeaderStackable("Oggetti da nascondere quando app tutti inizializzato")]
	public GameObject[] oggettiDaNascondere;

	[ButtonInspector] [SerializeField] private bool inspector_bottone_20;

	[ButtonInspector] [SerializeField] private bool inspector_bottone_21;

	public bool IsAdsEnabled() { return false; }

	public void Inizializza() {}

	public void InizializzazioneCompletata() {}

	public void ShowAd() {}

	/// <summary>
	/// callbackFallimento is optional and may be left null.
	/// </summary>
	public void ShowRewardedAd(Action callbackSuccesso, Action callbackFallimento = null) {}

	public void Logout() {}

	public void Rate() {}

	/// <summary>
	/// Both callbacks are optional.
	/// </summary>
	public void InserisciCoupon(string codice, Action callbackSuccesso = null, Action callbackFallimento = null) {}

	public void MettiBuildBrireVio()  {}

	public void TogliBuildBrireVio() {}

	void SetActiveOggettiDaMostrare(bool valore) {}

	void SetActiveOggettiDaNascondere(bool valore) {}
}
