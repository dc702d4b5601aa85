// Stand-in for the Google Mobile Ads SDK's entry point: Initialize answers on the next frame; the sound settings are kept as plain state.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
    public class InitializationStatus { }

    public static class MobileAds
    {
        internal static bool muted;
        internal static float volume = 1f;
        internal static bool iOSAppPauseOnBackground;

        public static bool RaiseAdEventsOnUnityMainThread { get; set; }

        public static void Initialize(Action<InitializationStatus> initCompleteAction) =>
            AdsStandIn.NextFrame(() => initCompleteAction?.Invoke(new InitializationStatus()));

        public static void SetApplicationMuted(bool muted) => MobileAds.muted = muted;
        public static void SetApplicationVolume(float volume) => MobileAds.volume = volume;
        public static void SetiOSAppPauseOnBackground(bool pause) => iOSAppPauseOnBackground = pause;
    }
}
