using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs an Image with a Transizione and two colours, coloreAccesa and coloreSpenta.
/// </summary>
public class IconaBarraOpzioni : MonoBehaviour
{
    public TipoIconaBarraOpzioni tipoIcona;
    public Transizione transizione;
    public Image sprite;
    public Color coloreAccesa;
    public Color coloreSpenta;

    /// <summary>
    /// The icon's entry with the bar.
    /// </summary>
    public void Entra() => transizione.Appari();

    public void Esci() => transizione.Scompari();

    /// <summary>
    /// Colours the icon by its setting: on (accesa) or off.
    /// </summary>
    public void SetAccesa(bool valore) => sprite.color = valore ? coloreAccesa : coloreSpenta;

    /// <summary>
    /// Shows or hides the icon in the bar.
    /// </summary>
    public void SetAttiva(bool valore) => gameObject.SetActive(valore);
}
