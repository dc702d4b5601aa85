using System.Collections.Generic;

/// <summary>
/// Remembers which paper shredder sheets are out of the stack, by index.
/// </summary>
public static class Toddler
{
    public static readonly HashSet<int> fogliFuoriPosto = new HashSet<int>();

    public static void setPaperShredFoglioPos(int foglio, bool fuoriPosto)
    {
        if (fuoriPosto) fogliFuoriPosto.Add(foglio);
        else fogliFuoriPosto.Remove(foglio);
    }
}
