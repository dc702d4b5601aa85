using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves the game on to its next scene.
/// </summary>
public class SceneChanger : MonoBehaviour
{
    public string scenaSuccessiva;

    public void prossimaScena()
    {
        SceneManager.LoadScene(scenaSuccessiva);
    }
}
