using UnityEngine;

public static class UtilityColor
{
    /// <summary>
    /// True when each of r, g, b (and a, with ancheAlfa) differs by at most tolleranza out of 255.
    /// </summary>
    public static bool ConfrontaColori(Color32 colore, Color32 confronto, byte tolleranza, bool ancheAlfa)
    {
        return Mathf.Abs(colore.r - confronto.r) <= tolleranza && Mathf.Abs(colore.g - confronto.g) <= tolleranza
            && Mathf.Abs(colore.b - confronto.b) <= tolleranza && (!ancheAlfa || Mathf.Abs(colore.a - confronto.a) <= tolleranza);
    }
}
