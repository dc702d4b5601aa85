/// <summary>
/// Analytics parameter: where the quiet pack's block was opened from.
/// </summary>
public class APosizioneAperturaBloccoQuietPack
{
    public enum PosizioneAperturaBloccoQuietPackEnum
    {
        FILMATO_AGGIUNTA_VENDITA
    }

    public readonly PosizioneAperturaBloccoQuietPackEnum posizione;

    public APosizioneAperturaBloccoQuietPack(PosizioneAperturaBloccoQuietPackEnum posizione)
    {
        this.posizione = posizione;
    }
}
