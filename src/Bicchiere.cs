/*
 * At start each sprite gets its own random colour from colori, so repeats are possible; colori
 * must not be empty.
 */
using System;
using UnityEngine;

public class Bicchiere : MonoBehaviour
{
    private void Start()
    {
        foreach (SpriteRenderer spriteRenderer in this.sprites)
        {
            spriteRenderer.material.color = this.colori[UnityEngine.Random.Range(0, this.colori.Length)];
        }
    }

    public SpriteRenderer[] sprites;

    public Color[] colori;
}
