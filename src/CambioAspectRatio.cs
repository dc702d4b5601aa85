using UnityEngine;

/// <summary>
/// Fits a scene laid out for a 9:16 portrait screen to the device's screen.
/// </summary>
public static class CambioAspectRatio
{
    const float aspectRatioProgetto = 9f / 16f;

    /// <summary>
    /// On a screen narrower than 9:16 the main orthographic camera sees more height, so that the
    /// scene's whole width stays in view.
    /// </summary>
    public static void CambioProporzioni()
    {
        Camera telecamera = Camera.main;
        float aspectRatio = (float)Screen.width / Screen.height;
        if (telecamera != null && telecamera.orthographic && aspectRatio < aspectRatioProgetto)
            telecamera.orthographicSize *= aspectRatioProgetto / aspectRatio;
    }
}
