using UnityEngine;

/// <summary>
/// One of the small cubes the Rubik cube is made of; after each turn it is snapped back to the grid.
/// </summary>
public class CubettoRubik : MonoBehaviour
{
}
