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
    /// The screen shown when the Rubik game is won.
    /// </summary>
    public UnityEngine.GameObject canvasWinRubik;

    /// <summary>
    /// The camera that shows the interface.
    /// </summary>
    public UnityEngine.Camera Telecamera;

    /// <summary>
    /// The interface comes in front (a toy's reset button appearing): touches are blocked, and
    /// given back to the toys three seconds later.
    /// </summary>
    public System.Collections.IEnumerator AbilitaDopoTreSecondi()
    {
        CantTouch = true;
        yield return new UnityEngine.WaitForSeconds(3f);
        CantTouch = false;
    }

    /// <summary>
    /// Opens the address in the device's browser.
    /// </summary>
    public void ApriUrl(string url)
    {
        UnityEngine.Application.OpenURL(url);
    }

    /// <summary>
    /// Pins left standing by the last bowling throw, shown when it ends.
    /// </summary>
    public int birilliInPiedi;

    /// <summary>
    /// Ends a bowling throw: shows how many pins are still standing.
    /// </summary>
    public void FinishBowling(int birilliInPiedi)
    {
        this.birilliInPiedi = birilliInPiedi;
    }

    /// <summary>
    /// Unlocks the final card carta of the mini game gioco, saved as the last it unlocked.
    /// </summary>
    public void SbloccaCartaFinale(int carta, int gioco)
    {
        CellarDoor.SetInt("CartaFinale" + gioco, carta);
    }
}
