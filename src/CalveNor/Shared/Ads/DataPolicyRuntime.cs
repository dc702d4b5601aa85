using UnityEngine;

namespace CalveNor.Shared.Ads
{
    /// <summary>
    /// The data policy in force during this run.
    /// </summary>
    internal static class DataPolicyRuntime
    {
        internal static bool targetedAds;

        /// <summary>
        /// Takes the policy kept at the previous start.
        /// </summary>
        internal static void SetICPolicyFromPrevious() => targetedAds = PlayerPrefs.GetInt(DataPolicy.TARGETED_ADS_PREF, 0) != 0;
    }
}
