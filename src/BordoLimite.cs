using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coloured frame round the screen: it takes the colour of a mood (surprised while the glass
/// steams, perplexed when it boils) and its canvas can be taken away.
/// </summary>
public class BordoLimite : SingletonIstanziabile<BordoLimite>
{
    public Image[] bordi = new Image[0];
    public Color coloreSurprised = Color.cyan;
    public Color colorePerplexed = Color.red;
    public GameObject canvas;

    public void ColoraBordiSurprised()
    {
        Colora(coloreSurprised);
    }

    public void ColoraBordiPerplexed()
    {
        Colora(colorePerplexed);
    }

    public void TogliMostraCanvas()
    {
        if (canvas != null)
            canvas.SetActive(false);
    }

    void Colora(Color colore)
    {
        foreach (Image bordo in bordi)
            bordo.color = colore;
    }
}
