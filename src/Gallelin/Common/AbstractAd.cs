namespace Gallelin.Common
{
    /// <summary>
    /// An ad of the Gallelin wrappers, as their event senders are; the SDK's own ads are not.
    /// </summary>
    internal interface AbstractAd
    {
    }
}
