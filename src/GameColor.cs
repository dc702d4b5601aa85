using UnityEngine;

/// <summary>
/// Gives the object's renderer a colour of its own.
/// </summary>
public class GameColor : MonoBehaviour
{
    public void SetColor(Color colore)
    {
        GetComponent<Renderer>().material.color = colore;
    }
}
