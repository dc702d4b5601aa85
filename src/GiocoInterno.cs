using UnityEngine;

/// <summary>
/// A game inside the toy, played in rounds.
/// </summary>
public class GiocoInterno : MonoBehaviour
{
    /// <summary>The rounds played so far.</summary>
    public int roundAttuali;
}
