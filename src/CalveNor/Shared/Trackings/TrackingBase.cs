namespace CalveNor.Shared.Trackings
{
    /// <summary>
    /// Base of the game's tracking singleton.
    /// </summary>
    internal abstract class TrackingBase
    {
        /// <summary>
        /// Game mode sent with level events: toys are opened by a menu button.
        /// </summary>
        internal const string ButtonCategory = "button";
    }
}
