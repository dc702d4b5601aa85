using UnityEngine;

/// <summary>
/// The Rubik game's cube in play: when every sticker is on its wall the cube is taken as solved.
/// </summary>
public class Cubo_Control : MonoBehaviour
{
    public static Cubo_Control current;

    private void Awake()
    {
        current = this;
    }

    /// <summary>
    /// The cube is solved: one more for the game's count.
    /// </summary>
    public void PrendiCubo()
    {
        Rubik_Control.current.contatoreRubik++;
    }
}
