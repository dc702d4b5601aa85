using UnityEngine;

/// <summary>
/// A lawn of the map: how many times it was mown, and whether it grew back new.
/// </summary>
public class Prato : MonoBehaviour
{
    public int numeroVittorie;
    public bool nuova;
}
