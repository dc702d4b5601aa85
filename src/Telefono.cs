using UnityEngine;

/// <summary>
/// The phone's screens, one shown at a time.
/// </summary>
public class Telefono : MonoBehaviour
{
    public GameObject[] schermate;

    public void ApriSchermata(int indice)
    {
        for (int i = 0; i < schermate.Length; i++)
            schermate[i].SetActive(i == indice);
    }
}
