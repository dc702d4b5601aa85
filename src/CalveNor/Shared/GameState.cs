namespace CalveNor.Shared
{
    /// <summary>
    /// The state the app's views share.
    /// </summary>
    internal class GameState
    {
        internal static GameState instance { get; } = new GameState();

        /// <summary>
        /// The web view's margins from the remote media config; null until one arrives.
        /// </summary>
        internal MediaConfigDTO mediaConfigDTO;

        /// <summary>
        /// The scene's popups, as its PopupsContainer collected them.
        /// </summary>
        internal CalveNor.Shared.Views.PopupView[] popups;
    }

    /// <summary>
    /// The web view's margins, as fractions of the camera's size.
    /// </summary>
    internal class MediaConfigDTO
    {
        public double RightMargin;
        public double TopMargin;
        public double LeftMargin;
        public double BottomMargin;
    }
}
