using UnityEngine;

/// <summary>
/// A game inside the toy, played in rounds.
/// </summary>
public class GiocoInterno : MonoBehaviour
{
    /// <summary>The round being played.</summary>
    public int roundAttuali;
}
