using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level controller of the lawn game: the map's camera, the end-of-level panel and the lawn
/// in play. TagliaErba's other game calls it Controller; a global Controller would hide
/// CalveNor.TwoPlayers.Controller from the files that import that namespace.
/// </summary>
public class ControllerPrato : MonoBehaviour
{
    public Camera mappaCameraAppono;
    public GameObject fineLivello;
    public Prato prato;

    /// <summary>
    /// Ends the level: shows the end panel and goes to the scene scena (the map).
    /// </summary>
    public void InvocaFineLivello(string scena)
    {
        fineLivello.SetActive(true);
        SceneManager.LoadScene(scena);
    }
}
