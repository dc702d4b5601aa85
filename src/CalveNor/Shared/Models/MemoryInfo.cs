using UnityEngine;

namespace CalveNor.Shared.Models
{
    internal class MemoryInfo
    {
        /// <summary>
        /// Free memory in megabytes.
        /// </summary>
        internal static int freeMemoryMB
        {
            get
            {
#if UNITY_ANDROID
                // The device's available memory, as Android's ActivityManager reports it.
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                using (AndroidJavaObject activityManager = activity.Call<AndroidJavaObject>("getSystemService", "activity"))
                using (AndroidJavaObject memoryInfo = new AndroidJavaObject("android.app.ActivityManager$MemoryInfo"))
                {
                    activityManager.Call("getMemoryInfo", memoryInfo);
                    return (int)(memoryInfo.Get<long>("availMem") / (1024 * 1024));
                }
#else
                return 0;
#endif
            }
        }
    }
}
