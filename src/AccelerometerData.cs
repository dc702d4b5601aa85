using UnityEngine;

/// <summary>
/// The device's acceleration split in its slow part (gravity, a steady tilt) and its quick part
/// (shakes), read once a frame.
/// </summary>
public static class AccelerometerData
{
    /// <summary>How much of each new reading the slow part takes.</summary>
    const float fattoreFiltro = 0.1f;

    static Vector3 lenta, veloce;
    static int ultimoFrame = -1;

    /// <summary>The quick part of the acceleration along x.</summary>
    public static float HighPassX
    {
        get
        {
            Aggiorna();
            return veloce.x;
        }
    }

    static void Aggiorna()
    {
        if (Time.frameCount == ultimoFrame) return;
        if (Time.frameCount < ultimoFrame) lenta = Vector3.zero;
        ultimoFrame = Time.frameCount;
        lenta = Vector3.Lerp(lenta, Input.acceleration, fattoreFiltro);
        veloce = Input.acceleration - lenta;
    }
}
