using UnityEngine.SceneManagement;

/// <summary>
/// Reloads the active scene, so every object in it starts again.
/// </summary>
public static class SceneReloader
{
    public static void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
