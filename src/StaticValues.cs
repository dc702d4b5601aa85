/// <summary>
/// Another game's shared values, reached by the toys it lent.
/// </summary>
public static class StaticValues
{
    /// <summary>
    /// Plays the scene's sound number indice (GameManager's suoni) at volume, on a free channel.
    /// </summary>
    public static void SuonaSuoneria(int indice, float volume = 1f)
    {
        AudioManager.Instance.Play(GameManager.Instance.suoni[indice], volume: volume, channel: -1);
    }
}
