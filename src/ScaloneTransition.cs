/// <summary>
/// Another game's end-of-level transitions, by number; the last one played is kept.
/// </summary>
public static class ScaloneTransition
{
    public static int transizioneCorrente = -1;

    public static void PlayTransition2(int transizione)
    {
        transizioneCorrente = transizione;
    }
}
