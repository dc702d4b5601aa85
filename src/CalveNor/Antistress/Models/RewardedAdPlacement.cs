/*
 * Enumerates rewarded ad placements; only UnlockAll is defined.
 */
namespace CalveNor.Antistress.Models
{
	internal enum RewardedAdPlacement
	{
		UnlockAll
	}
}
