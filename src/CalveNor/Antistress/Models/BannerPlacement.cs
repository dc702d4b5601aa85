/*
 * Enumerates banner ad placements; only InGame is defined.
 */
namespace CalveNor.Antistress.Models
{
	internal enum BannerPlacement
	{
		InGame
	}
}
