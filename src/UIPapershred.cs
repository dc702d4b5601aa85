using UnityEngine;

/// <summary>
/// The paper shredder's overlay: its background goes when the shredding starts.
/// </summary>
public class UIPapershred : MonoBehaviour
{
    public static UIPapershred instance;

    public CanvasGroup sfondo;

    void Awake()
    {
        instance = this;
    }

    public static void hideBackgroundUIPaper()
    {
        if (instance != null && instance.sfondo != null)
            instance.sfondo.alpha = 0f;
    }
}
