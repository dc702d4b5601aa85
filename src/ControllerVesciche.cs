using UnityEngine;

/// <summary>
/// Drives a set of blisters: resets their shader touch effect on a held touch, tilts with the
/// accelerometer and recolours them all at once.
/// </summary>
public class ControllerVesciche : MonoBehaviour
{
    public float potenzaGonfio; //indica la potenza di come una vescica si gonfia fino a scoppiare, se è più bassa la vescica ci mette più tempo a scoppiare
    public Touchable touchable;
    public float potenzaSgonfio; //indica la potenza di come una vescica si sgonfia, se è più bassa la vescica impiega più tempo a sgonfiarsi
    public Color coloreSgonfio, coloreGonfio;
    public AnimationCurve curvaGonfio; //indica come una vescica si gonfia nel tempo.
    public VescicheAntistress[] vesciche;
    bool toccato;
    public Rotazione scriptRotazione;
    public AudioClip[] suoni;
    public CoppiaColore[] coppieColori;
    public int colore;
    public void OnKeep(Tocco tocco)
    {
        // The first held touch after a flag is set only moves the shader touch point to 500,500
        // and clears the flag; later holds go to the touchable pattern.
        if (toccato)
        {
            foreach (VescicheAntistress vescica in vesciche)
            {
                vescica.material.SetFloat("_coordinatyX", 500);
                vescica.material.SetFloat("_coordinatyY", 500);
                vescica.material.SetFloat("_distanceTransparentEffect", 1);
            }
            toccato = false;
        }
        else
        {
            touchable.StremmingOnPattern(tocco);
        }
    }

    /// <summary>
    /// A new touch first clears the touch effect left by the last one.
    /// </summary>
    public void OnPress()
    {
        toccato = true;
    }

    public void OnExit()
    {
        toccato = true;
    }

    /// <summary>
    /// Let go, the blister under the finger is left and the touch effect is cleared next time.
    /// </summary>
    public void OnRelease()
    {
        touchable.StremmingOnPattern(null);
        toccato = true;
    }

    public void Update()
    {
        // Rotation speed follows the high-pass filtered X acceleration, scaled by 100 degrees per
        // unit per second, so only quick shakes turn the object.
        transform.Rotate(Vector3.forward, AccelerometerData.HighPassX * 100 * Time.deltaTime);
    }
    public void CambiaColore()
    {
        Color c;
        // Index 0 and 1 pick their own colour pair; any other value, including negatives, falls
        // back to pair 2, so coppieColori needs at least three entries.
        if (colore == 0)
            c = new Color(Random.Range(coppieColori[0].color1.r, coppieColori[0].color2.r), Random.Range(coppieColori[0].color1.g, coppieColori[0].color2.g), Random.Range(coppieColori[0].color1.b, coppieColori[0].color2.b));
        else if (colore == 1)
            c = new Color(Random.Range(coppieColori[1].color1.r, coppieColori[1].color2.r), Random.Range(coppieColori[1].color1.g, coppieColori[1].color2.g), Random.Range(coppieColori[1].color1.b, coppieColori[1].color2.b));
        else
            c = new Color(Random.Range(coppieColori[2].color1.r, coppieColori[2].color2.r), Random.Range(coppieColori[2].color1.g, coppieColori[2].color2.g), Random.Range(coppieColori[2].color1.b, coppieColori[2].color2.b));
       
        // Inflated and deflated colours are set to the same random colour.
        coloreGonfio = c;
        coloreSgonfio = c;

        foreach (VescicheAntistress v in vesciche)
            v.AnimaColore(coloreGonfio, 1);
    }
    public void ToggleRotazione()
    {
        scriptRotazione.SetIsPlaying(!scriptRotazione.isPlaying);
    }
}
