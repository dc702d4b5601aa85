using UnityEngine;

/// <summary>
/// The Rubik game's progress: contatoreRubik counts the cubes solved, and from the third on a solve
/// shows the win screen.
/// </summary>
public class Rubik_Control : MonoBehaviour
{
    public static Rubik_Control current;

    public int contatoreRubik;

    private void Awake()
    {
        current = this;
    }
}
