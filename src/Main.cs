using System;
using UnityEngine;

/// <summary>
/// The app's main object: the forms it opens over the game.
/// </summary>
public class Main : MonoBehaviour
{
    public static Main I { get; private set; }

    /// <summary>
    /// The contact form's prefab.
    /// </summary>
    public Contattaci contattaci;

    public Interfaccia ui;

    [Serializable]
    public class Interfaccia
    {
        /// <summary>
        /// The canvas drawn above the game.
        /// </summary>
        public Canvas canvasOverlay;
    }

    private void Awake()
    {
        I = this;
    }
}
