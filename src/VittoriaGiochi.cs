using UnityEngine;

/// <summary>
/// The games' victory: the shared "VC" object (or the game's own) shows the victory screen when a
/// game is won.
/// </summary>
public class VittoriaGiochi : MonoBehaviour
{
    public GameObject schermataVittoria;

    public bool vinto;

    public void VittoriaGioco()
    {
        vinto = true;
        schermataVittoria.SetActive(true);
    }
}
