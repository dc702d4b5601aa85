/*
 * MonoBehaviour whose settings describe a gradient texture: an AnimationCurve with its wrap mode
 * and used portion, invert and mirror flags, a direction and a pixel resolution, with Genera
 * returning a Texture2D and Salva paired with a folder and an image name. Unity calls OnValidate
 * in the editor whenever a serialized value changes, and Reset when the component is added.
 */
using System;
using UnityEngine;

public class FalloffGenerator : MonoBehaviour
{
    private bool IsTextureCreata()
    {
        return false;
    }

    private bool IsOrizzontale()
    {
        return false;
    }

    private bool IsVerticale()
    {
        return false;
    }

    public Texture2D Genera()
    {
        return null;
    }

    private void ColoraPixel(int x, int y)
    {
    }

    private void CalcolaDirezione()
    {
    }

    private void OnValidate()
    {
    }

    private void Reset()
    {
    }

    public void Salva()
    {
    }

    [Tooltip("Curva usata per generare il gradiente")]
    public AnimationCurve curva;

    [Tooltip("Come viene ripetuta la curva fuori dal suo intervallo")]
    public WrapMode wrapCurva;

    [Tooltip("Porzione della curva usata per il gradiente")]
    [Range(0f, 1f)]
    public float intervalloCurva;

    [Tooltip("Il gradiente viene invertito?")]
    public bool inverti;

    [Tooltip("Il gradiente viene riflesso a metà texture?")]
    public bool rifletti;

    /// <summary>
    /// Private and without SerializeField, so Unity neither saves nor shows it and it stays at
    /// Orizzontale, the enum's zero value, unless code changes it.
    /// </summary>
    [Tooltip("Direzione in cui si sviluppa il gradiente")]
    private FalloffGenerator.Direzione direzione;

    [Tooltip("Dimensioni in pixel della texture generata")]
    public Vector2Int risoluzione;

    [Tooltip("Texture generata")]
    public Texture2D texture;

    [ButtonInspector]
    [SerializeField]
    [Space]
    private bool inspector_bottone_11;

    [Space]
    [EnableIf("IsTextureCreata")]
    public string cartellaSalvataggio;

    [EnableIf("IsTextureCreata")]
    public string nomeImmagine;

    [EnableIf("IsTextureCreata")]
    [ButtonInspector]
    [SerializeField]
    private bool inspector_bottone_2;

    /// <summary>
    /// Values follow declaration order: Orizzontale is 0 and Verticale is 1.
    /// </summary>
    public enum Direzione
    {
        Orizzontale,
        Verticale
    }
}
