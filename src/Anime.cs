/// <summary>
/// Another game's character animations, by number; the last asked for is kept.
/// </summary>
public static class Anime
{
    public static int animazioneCorrente;

    public static void Indefinito(int animazione)
    {
        animazioneCorrente = animazione;
    }
}
