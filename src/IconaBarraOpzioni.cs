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

    public void Entra() { }

    public void Esci() { }

    public void SetAccesa(bool valore) { }

    public void SetAttiva(bool valore) { }
}
