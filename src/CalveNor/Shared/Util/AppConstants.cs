namespace CalveNor.Shared.Util
{
    /// <summary>
    /// Names the popups rely on: the close button's name and the keys of their sounds.
    /// </summary>
    internal static class AppConstants
    {
        internal const string CLOSE_BUTTON_TAG = "CloseButton";
        internal const string OPEN_DIALOG_SOUND_KEY = "Audio/OpenDialog";
        internal const string CLOSE_DIALOG_SOUND_KEY = "Audio/CloseDialog";
        internal const string BUTTON_CLICK_SOUND_KEY = "Audio/ButtonClick";
    }
}
