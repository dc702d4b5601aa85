using UnityEngine;

/// <summary>
/// The scene's shared sound clips that games look up by name.
/// </summary>
public class AudioReferences : MonoBehaviour
{
    /// <summary>The ball being hit (mini golf).</summary>
    public AudioClip audiocolpo;

    /// <summary>The bricks' sounds (bricks toy).</summary>
    public AudioClip[] audioMattoni;
}
