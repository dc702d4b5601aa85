namespace CalveNor.Shared.Ads
{
    /// <summary>
    /// Prefixes of the impressions tracked by ad kind and platform.
    /// </summary>
    internal static class MobileAppImpression
    {
        internal const string AppOpenAdPrefixAndroid = "app_open_android";
    }
}
