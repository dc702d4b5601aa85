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
            foreach (VescicheAntistress vesciche in vesciche)
            {
                vesciche.material.SetFloat("_coordinatyX", 500);
                vesciche.material.SetFloat("_coordinatyY", 500);
                vesciche.material.SetFloat("_distanceTransparentEffect", 1);
            }
            toccato = false;
        }
        else
        {
            touchable.StremmingOnPattern(tocco);
        }
    }

    public void OnPress()
    {
    }

    public void OnExit()
    {
    }

    public void OnRelease()
    {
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
            c = new Color(Random.Range(coppieColori[0].min.r, coppieColori[0].max.r), Random.Range(coppieColori[0].min.g, coppieColori[0].max.g), Random.Range(coppieColori[0].min.b, coppieColori[0].max.b));
        else if (colore == 1)
            c = new Color(Random.Range(coppieColori[1].min.r, coppieColori[1].max.r), Random.Range(coppieColori[1].min.g, coppieColori[1].max.g), Random.Range(coppieColori[1].min.b, coppieColori[1].max.b));
        else
            c = new Color(Random.Range(coppieColori[2].min.r, coppieColori[2].max.r), Random.Range(coppieColori[2].min.g, coppieColori[2].max.g), Random.Range(coppieColori[2].min.b, coppieColori[2].max.b));
       
        // Inflated and deflated colours are set to the same random colour.
        coloreGonfio = c;
        coloreSgonfio = c;

        foreach (VescicheAntistress v in vesciche)
            v.AnimaColore(coloreGonfio, 1);
    }
    public void ToggleRotazione()
    {
    }
}
