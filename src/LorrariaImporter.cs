/*
 * Holds three static path strings, each null until some code assigns it.
 */
using LorrariaAnimation;

internal static class LorrariaImporter {
    public static string percorsoFramework;
    public static string cartellaScripts;
    public static string cartellaSprite;
}
