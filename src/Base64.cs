using System;
using System.Text;

/// <summary>
/// Encodes text as Base64 of its UTF-8 bytes, and back.
/// </summary>
public static class Base64
{
    public static string Encode(string testo) => Convert.ToBase64String(Encoding.UTF8.GetBytes(testo));

    public static string Decode(string testo) => Encoding.UTF8.GetString(Convert.FromBase64String(testo));
}
