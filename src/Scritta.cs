using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A label's text, drawn by the UI Text on its object.
/// </summary>
[RequireComponent(typeof(Text))]
public class Scritta : MonoBehaviour
{
    public string testo => GetComponent<Text>().text;

    public void ChangeText(string testo)
    {
        GetComponent<Text>().text = testo;
    }

    /// <summary>
    /// Sets the text; resize not zero lets the text shrink to fit its box, as long translations
    /// need.
    /// </summary>
    public void SetTesto(string testo, int resize)
    {
        var text = GetComponent<Text>();
        text.text = testo;
        text.resizeTextForBestFit = resize != 0;
    }
}
