using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the colour of an object's renderer (a sprite's colour, or its material's) over time.
/// </summary>
public class ColorFade : MonoBehaviour
{
    public Color coloreBase = Color.white;

    /// <summary>
    /// From this object's colour now to colore in durata seconds.
    /// </summary>
    public void Animate(float durata, Color colore)
    {
        Animate(durata, Colore(gameObject), colore, 0f, gameObject, transform);
    }

    /// <summary>
    /// After ritardo seconds, from da to a in durata seconds on bersaglio's renderer; the fade runs
    /// on this component (esecutore is the object that asked for it).
    /// </summary>
    public void Animate(float durata, Color da, Color a, float ritardo, GameObject bersaglio, Transform esecutore)
    {
        StopAllCoroutines();
        StartCoroutine(Sfuma(durata, da, a, ritardo, bersaglio));
    }

    IEnumerator Sfuma(float durata, Color da, Color a, float ritardo, GameObject bersaglio)
    {
        if (ritardo > 0f)
            yield return new WaitForSeconds(ritardo);
        for (float t = 0f; t < durata; t += Time.deltaTime)
        {
            Colora(bersaglio, Color.Lerp(da, a, t / durata));
            yield return null;
        }
        Colora(bersaglio, a);
    }

    static Color Colore(GameObject oggetto)
    {
        SpriteRenderer sprite = oggetto.GetComponent<SpriteRenderer>();
        return sprite != null ? sprite.color : oggetto.GetComponent<Renderer>().material.color;
    }

    static void Colora(GameObject oggetto, Color colore)
    {
        SpriteRenderer sprite = oggetto.GetComponent<SpriteRenderer>();
        if (sprite != null)
            sprite.color = colore;
        else
            oggetto.GetComponent<Renderer>().material.color = colore;
    }
}
