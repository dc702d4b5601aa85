using UnityEngine;

/// <summary>
/// The water-sort game's settings asset (Resources "variables").
/// </summary>
public class WSVariablesSettings : ScriptableObject
{
    public float chances = 1;
}
