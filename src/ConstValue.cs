/// <summary>
/// Keys of the values the game keeps in PlayerPrefs.
/// </summary>
public static class ConstValue
{
    /// <summary>
    /// The address of the promoted game's video to stream.
    /// </summary>
    public const string videoLink = "LINK_TO_VIDEO";
}
