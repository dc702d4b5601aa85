using UnityEngine;

/// <summary>
/// A lawn of the map that does not grow back: how many times it was mown.
/// </summary>
public class PratoStatico : MonoBehaviour
{
    public int numeroVittorie;
}
