using System;

/// <summary>
/// Escapes text for use in addresses and file names ('/', '+' and '=' of Base64 among it).
/// </summary>
public static class UrlEncoding
{
    public static string Encode(string testo) => Uri.EscapeDataString(testo);
}
