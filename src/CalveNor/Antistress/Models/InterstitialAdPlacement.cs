/*
 * Enumerates interstitial ad placements; only GameFinished is defined.
 */
namespace CalveNor.Antistress.Models
{
	internal enum InterstitialAdPlacement
	{
		GameFinished
	}
}
