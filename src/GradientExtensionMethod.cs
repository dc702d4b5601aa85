using UnityEngine;

public static class GradientExtensionMethod
{
    /// <summary>
    /// Spreads the gradient over the materials: the first takes its start colour, the last its
    /// end colour, those between the colours in between.
    /// </summary>
    public static void CopyPropertiesToList(this Gradient gradiente, Material[] materiali)
    {
        for (int i = 0; i < materiali.Length; i++)
            materiali[i].color = gradiente.Evaluate(materiali.Length > 1 ? i / (float)(materiali.Length - 1) : 0f);
    }
}
