using UnityEngine;

/// <summary>
/// Another game's room, reached by the toys it lent: whether it is a new room, and its puzzle.
/// </summary>
public class GestoreStanza : MonoBehaviour
{
    public bool nuovaStanza;
    public GameObject puzzle;

    /// <summary>
    /// Asks the room's puzzle to check whether it is solved.
    /// </summary>
    public void CheckPuzzle()
    {
        puzzle.SendMessage("CheckPuzzle", SendMessageOptions.DontRequireReceiver);
    }
}
