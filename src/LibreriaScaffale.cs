using UnityEngine;

/// <summary>
/// One shelf of the menu's bookcase.
/// </summary>
public class LibreriaScaffale : MonoBehaviour
{
    /// <summary>
    /// The curves added to every third shelf.
    /// </summary>
    public GameObject curveAggiunte;

    public void AggiungiScaffale(bool conCurveAggiunte)
    {
        gameObject.SetActive(true);
        curveAggiunte.SetActive(conCurveAggiunte);
    }
}
