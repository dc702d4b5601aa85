/// <summary>
/// The paper-sort game's tutorial: the hand that shows where to drag, and its demo. This game
/// shows none of it, so the tutorial is never running.
/// </summary>
public static class Outfits
{
    public static UnityEngine.Transform manoTutorial;

    /// <summary> Points the tutorial hand at bersaglio; null hides it. </summary>
    public static void SetTutorialHand(UnityEngine.Transform bersaglio)
    {
        manoTutorial = bersaglio;
    }

    public static bool IsDemoRunning()
    {
        return false;
    }

    public static void DisableTutorial()
    {
        manoTutorial = null;
    }
}
