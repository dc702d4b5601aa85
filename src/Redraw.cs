using UnityEngine;

/// <summary>
/// The interface's redraws and sizes.
/// </summary>
public static class Redraw
{
    /// <summary>
    /// Redraws the canvases now, so a state just set shows on this frame.
    /// </summary>
    public static void Istantaneo()
    {
        Canvas.ForceUpdateCanvases();
    }

    /// <summary>
    /// The size of the screen times fattore, e.g. 0.5 gives half the screen's width and height.
    /// </summary>
    public static Vector2 GetRectTransformSize(float fattore)
    {
        return new Vector2(Screen.width, Screen.height) * fattore;
    }
}
