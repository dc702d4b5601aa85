using UnityEngine;

/// <summary>
/// Another game's score keeper, reached by the toys it lent: counts the levels completed.
/// </summary>
public class Score : Singleton<Score>
{
    public int livelliCompletati;

    /// <summary>
    /// The level held by livello is completed.
    /// </summary>
    public void completaLevel(GameObject livello)
    {
        livelliCompletati++;
    }
}
