using UnityEngine;

/// <summary>
/// The menu's overlay and the block that stops the interface's input while a pack is shown.
/// </summary>
public class BloccoUIManager : Singleton<BloccoUIManager>
{
    public GameObject overlay;
    public GameObject blocco;

    public void AttivaOverlay() => overlay.SetActive(true);

    public void DisattivaOverlay() => overlay.SetActive(false);

    public void AttivaBlocco() => blocco.SetActive(true);

    public void DisattivaBlocco() => blocco.SetActive(false);
}
