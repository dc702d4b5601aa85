/*
 * Shows one list of objects and hides another once the app is initialised, and reverses this on
 * logout. Inizializza completes at once only when buildBrireVio is set; otherwise nothing changes.
 * Ads run only when the flag is set and the app is initialised. When they are off, the rewarded
 * request reports failure instead.
 */
using System;
using CalveNor.Antistress;
using CalveNor.Antistress.Models;
using UnityEngine;

public class BrireVioManager : Singleton<BrireVioManager>
{
	[Reordable]
	[HeaderStackable("Oggetti da mostrare quando app tutti inizializzato")]
	public GameObject[] oggettiDaMostrare;
	[Reordable]
	[HeaderStackable("Oggetti da nascondere quando app tutti inizializzato")]
	public GameObject[] oggettiDaNascondere;

	[ButtonInspector] [SerializeField] private bool inspector_bottone_20;

	[ButtonInspector] [SerializeField] private bool inspector_bottone_21;

	/// <summary>
	/// Set by the inspector's buttons for the BrireVio store's build.
	/// </summary>
	[HideInInspector]
	public bool buildBrireVio;

	/// <summary>
	/// Set only by InizializzazioneCompletata and cleared by Logout, so ads stop after a logout.
	/// </summary>
	private bool inizializzato;

	/// <summary>
	/// Ads run in the BrireVio build once the app is initialised.
	/// </summary>
	public bool IsAdsEnabled() { return buildBrireVio && inizializzato; }

	/// <summary>
	/// The BrireVio build has no platform to wait for: initialisation completes at once.
	/// </summary>
	public void Inizializza()
	{
		if (buildBrireVio) InizializzazioneCompletata();
	}

	public void InizializzazioneCompletata()
	{
		inizializzato = true;
		SetActiveOggettiDaMostrare(true);
		SetActiveOggettiDaNascondere(false);
	}

	public void ShowAd()
	{
		if (!IsAdsEnabled()) return;
		// The interstitial's result is ignored.
		AntistressGameObject.instance.interstitial.Show(InterstitialAdPlacement.GameFinished.ToString(), (mostrato, info) => { });
	}

	public void ShowRewardedAd(Action callbackSuccesso, Action callbackFallimento = null)
	{
		if (!IsAdsEnabled()) { callbackFallimento?.Invoke(); return; }
		AntistressGameObject.instance.rewardedAd.Show(RewardedAdPlacement.UnlockAll.ToString(), (mostrato, info) =>
		{
			// Success requires both that the ad was shown and that the info string is exactly
			// "videoViewed"; anything else goes to the failure callback, if one was given.
			if (mostrato && info == "videoViewed") callbackSuccesso();
			else callbackFallimento?.Invoke();
		});
	}

	public void Logout()
	{
		inizializzato = false;
		SetActiveOggettiDaMostrare(false);
		SetActiveOggettiDaNascondere(true);
	}

	public void Rate()
	{
		Application.OpenURL(Data.GetProductUrl());
	}

	public void InserisciCoupon(string codice, Action callbackSuccesso = null, Action callbackFallimento = null)
	{
		// When no CouponSystem instance exists, the code is treated as rejected.
		if (CouponSystem.instance != null && CouponSystem.instance.CheckCouponInWhitelist(codice)) callbackSuccesso?.Invoke();
		else callbackFallimento?.Invoke();
	}

	public void MettiBuildBrireVio() { buildBrireVio = true; }

	public void TogliBuildBrireVio() { buildBrireVio = false; }

	void SetActiveOggettiDaMostrare(bool valore)
	{
		foreach (var oggetto in oggettiDaMostrare) oggetto.SetActive(valore);
	}

	void SetActiveOggettiDaNascondere(bool valore)
	{
		foreach (var oggetto in oggettiDaNascondere) oggetto.SetActive(valore);
	}
}
