using UnityEngine;

/// <summary>
/// Saves the bookcase's state.
/// </summary>
public class SalvataggioUtils
{
    public static SalvataggioUtils Instance { get; } = new SalvataggioUtils();

    /// <summary>
    /// Saves how many shelves the bookcase has.
    /// </summary>
    public void GeneraSalvataggioCasaLibreria()
    {
        CellarDoor.SetInt("scaffaliLibreria", Object.FindObjectsOfType<LibreriaScaffale>().Length);
    }
}
