using UnityEngine;

/// <summary>
/// The drawing panel of the ink toy: whether the brush is out, and the board shown with it.
/// </summary>
public class DrawPanelData : MonoBehaviour
{
    public bool attivo;
    public GameObject board;
}
