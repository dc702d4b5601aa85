using System.Collections.Generic;
using CalveNor.Shared.Models;
using UnityEngine;

namespace CalveNor.Shared
{
    /// <summary>
    /// What the ad requests and the ad start read about the device.
    /// </summary>
    internal static class Device
    {
        internal static class status
        {
            internal static class rightNow
            {
                internal static float sessionTimeS => Time.realtimeSinceStartup;

                /// <summary>
                /// Enough free memory for ads, by the remote config's minimum.
                /// </summary>
                internal static bool enoughTimeAndMemoryPerformance => MemoryInfo.freeMemoryMB >= RemoteConfigBase.instance.adsMinFreeRam;
            }
        }

        internal static class playerPrefs
        {
            internal const string GooglePlayServicesAdvertisingId = "GooglePlayServicesAdvertisingId";
            internal const string GooglePlayServicesAdvertisingIdTrackingEnabled = "GooglePlayServicesAdvertisingIdTrackingEnabled";

            /// <summary>
            /// The stored keys that requests may carry.
            /// </summary>
            internal static IEnumerable<string> items
            {
                get
                {
                    if (PlayerPrefs.HasKey(GooglePlayServicesAdvertisingId)) yield return GooglePlayServicesAdvertisingId;
                    if (PlayerPrefs.HasKey(GooglePlayServicesAdvertisingIdTrackingEnabled)) yield return GooglePlayServicesAdvertisingIdTrackingEnabled;
                }
            }

            internal static string GetString(string key) => PlayerPrefs.GetString(key);
        }
    }
}
