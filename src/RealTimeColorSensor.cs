using UnityEngine;

/// <summary>
/// Another game's colour sensor, reached by the toys it lent: the temperature of the colour it
/// reads, between 0 and 1.
/// </summary>
public class RealTimeColorSensor : MonoBehaviour
{
    [Range(0, 1)] public float temperatura;
}
