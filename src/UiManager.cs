/// <summary>
/// The manager of the game's interface, one per scene; toys reach it as UiManager.Instance.
/// </summary>
public class UiManager : Singleton<UiManager>
{
    /// <summary>
    /// Blocks the toys' touches while the interface is in front.
    /// </summary>
    public bool CantTouch;

    /// <summary>
    /// Unlocks the final card carta of the mini game gioco, saved as the last it unlocked.
    /// </summary>
    public void SbloccaCartaFinale(int carta, int gioco)
    {
        CellarDoor.SetInt("CartaFinale" + gioco, carta);
    }
}
