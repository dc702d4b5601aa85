using CalveNor.Shared.Firebase;
using CalveNor.Shared.Tracking;

/// <summary>
/// Sends the menu's analytics events.
/// </summary>
public class AnalyticsManager : Singleton<AnalyticsManager>
{
    /// <summary>
    /// Tracks where the quiet pack's block was opened from.
    /// </summary>
    public void EditorTitoloPosizioneAperturaBloccoQuietPack(APosizioneAperturaBloccoQuietPack posizione)
    {
        TrackingsManager.instance.Track(new FirebaseTracking("AperturaBloccoQuietPack_" + posizione.posizione));
    }
}
