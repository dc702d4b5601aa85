/// <summary>
/// The manager of the game in play, one per scene; toys reach it as GameManager.Instance.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// Set when the game in play is over (e.g. the cookie box is filled).
    /// </summary>
    public bool partitaConclusa;

    /// <summary>
    /// Set when the cookie box is closed and ready.
    /// </summary>
    public bool scatolaPronta;

    /// <summary>
    /// The language of the game's texts: the simulated one when the scene has a SimulaLinguaggio,
    /// else the device's.
    /// </summary>
    public UnityEngine.SystemLanguage linguaScelta => SimulaLinguaggio.Instance != null ? SimulaLinguaggio.Instance.lingua : UnityEngine.Application.systemLanguage;

    /// <summary>
    /// Set by a toy when the user plays with it (rings the bowl, draws a stroke).
    /// </summary>
    public bool ripro;

    /// <summary>
    /// Set while the tokens menu is open: the toys take no input.
    /// </summary>
    public static bool menuGettoni;

    /// <summary>
    /// Set in stone mode, where the xylophone's bars slowly go out of tune while nobody touches them.
    /// </summary>
    public bool isStoneMode;

    /// <summary>
    /// The scene's sounds that toys play by index (the simple dimple's bubble pops).
    /// </summary>
    public UnityEngine.AudioClip[] suoni;

    /// <summary>
    /// Set when the player has lost: the fence painting stops drawing.
    /// </summary>
    public bool giocatoreMorto;

    /// <summary>
    /// The simple dimple is lost (a wrong press): the game in play is over.
    /// </summary>
    public void SconfittaSimpleDimple()
    {
        partitaConclusa = true;
    }

    /// <summary>
    /// A level is done (the last bubble popped): the game in play is over.
    /// </summary>
    public void UnaLd()
    {
        partitaConclusa = true;
    }

    /// <summary>
    /// The jigsaw puzzles in play order, one shown at a time: puzzleAttuale is the one shown.
    /// </summary>
    public UnityEngine.GameObject[] puzzle;
    public int puzzleAttuale;

    /// <summary>
    /// The puzzle shown is done: the next one takes its place.
    /// </summary>
    public void nextPuzzle()
    {
        puzzle[puzzleAttuale].SetActive(false);
        puzzleAttuale = (puzzleAttuale + 1) % puzzle.Length;
        puzzle[puzzleAttuale].SetActive(true);
    }

    /// <summary>
    /// The opening puzzle is done: it goes, and the next puzzle comes.
    /// </summary>
    public void aperturaPuzzle_Scomparsa(UnityEngine.GameObject apertura)
    {
        apertura.SetActive(false);
        nextPuzzle();
    }

    /// <summary>
    /// The last puzzle is done: its screen closes.
    /// </summary>
    public void CloseScreen(UnityEngine.GameObject schermata)
    {
        schermata.SetActive(false);
    }
}
