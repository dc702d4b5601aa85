using UnityEngine;

/// <summary>
/// Values the interface starts from.
/// </summary>
public static class Valori
{
    public static readonly Color bianco = Color.white;
}
