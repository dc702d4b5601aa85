using UnityEngine;

/// <summary>
/// The device's native side, reached as PluginManager.instance: notices to the user.
/// </summary>
public class PluginManager
{
    public static PluginManager instance { get; } = new PluginManager();

    /// <summary>
    /// Shows the user a short notice.
    /// </summary>
    public void Avviso(string testo)
    {
        Debug.Log("Avviso: " + testo);
    }
}
