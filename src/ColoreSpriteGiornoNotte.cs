/*
 * Tints the SpriteRenderer with the gradient colour at parametro, a value from 0 to 1. Applica
 * runs when parametro changes, on Reset and OnValidate, and from CicloGiornoNotte's loop over its
 * sprites.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(SpriteRenderer))]
public class ColoreSpriteGiornoNotte : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    [Range(0,1)]public float parametro;
    public Gradient gradiente;
    float oldParametro;

    public void Applica()
    {
        spriteRenderer.color = gradiente.Evaluate(parametro);
    }

    private void Update()
    {
        // Comparing against the last frame's value applies the colour once per change. It skips
        // the first frame when parametro is 0, because oldParametro also starts at 0.
        if(oldParametro != parametro) Applica();
        oldParametro=parametro;
    }

    private void Reset()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        gradiente = new Gradient();
        gradiente.SetKeys(
        new GradientColorKey[]{
            new GradientColorKey(Color.white,0.25f),
            new GradientColorKey(Color.black,0.125f),
            new GradientColorKey(new Color(0.6156986f,0.4926417f,0.3022273f),0.375f),
            new GradientColorKey(new Color(0.509434f,0.509434f,0.509434f),0.625f),
            new GradientColorKey(new Color(8f/255,8f/255,8f/255),0.5f)},

        new GradientAlphaKey[]{
            new GradientAlphaKey(1,0),
            new GradientAlphaKey(1,0.25f),
            new GradientAlphaKey(1,0.5f),
            new GradientAlphaKey(1,0.75f),
            new GradientAlphaKey(1,1)});

        // Runs after spriteRenderer is assigned above, since Applica writes to it.
        Applica();
    }
    
    private void OnValidate()
    {
        Applica();
    }
}
