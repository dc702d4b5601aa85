using UnityEngine;

namespace CalveNor.Shared.Ads
{
    /// <summary>
    /// Whether the player allowed personalised ads, kept from one start to the next.
    /// </summary>
    internal static class DataPolicy
    {
        internal const string TARGETED_ADS_PREF = "dataPolicy.targetedAds";

        /// <summary>
        /// Keeps the policy in force for the next start.
        /// </summary>
        internal static void WriteSettings() => PlayerPrefs.SetInt(TARGETED_ADS_PREF, DataPolicyRuntime.targetedAds ? 1 : 0);
    }
}
