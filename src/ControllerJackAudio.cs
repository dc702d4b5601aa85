using System;
using UnityEngine;

/// <summary>
/// The audio jack toy: its cameras, the layers of its sockets, the caps' materials by colour, the
/// plugs and sockets it gives matching colours, and how many plugs sit in a socket of each colour.
/// </summary>
public class ControllerJackAudio : MonoBehaviour
{
    public Camera mainCamera;
    public Transform cameraRight;
    public LayerMask masksIncavo;
    public MazzoMateriali mazzoMateriali;

    public TestaJackAudio[] teste;
    public IncavoJackAudio[] incavi;
    /// <summary>The range of the plugs' random handle heights.</summary>
    public Vector2 altezzaManiglia;

    /// <summary>Plugs in a socket, by the socket's colour.</summary>
    [ReadOnly] public int[] cavettiInseriti = new int[Enum.GetValues(typeof(ColoreCavetto)).Length];

    /// <summary>
    /// Plug i and socket i get colour i.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < teste.Length; i++)
            teste[i].Inizializza(UnityEngine.Random.Range(altezzaManiglia.x, altezzaManiglia.y), (ColoreCavetto)i, this);
        for (int i = 0; i < incavi.Length; i++)
        {
            incavi[i].controller = this;
            incavi[i].Inizializza((ColoreCavetto)i);
        }
    }

    void Update()
    {
        foreach (IncavoJackAudio incavo in incavi)
            incavo.CustomUpdate();
    }

    public void AggiuntaCavetto(ColoreCavetto colore)
    {
        cavettiInseriti[(int)colore]++;
    }

    public void RimozioneCavetto(ColoreCavetto colore)
    {
        cavettiInseriti[(int)colore]--;
    }
}

/// <summary>
/// A set of materials, one per colour of cable.
/// </summary>
[Serializable]
public class MazzoMateriali
{
    public Material[] materiali;
}
