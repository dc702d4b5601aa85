using UnityEngine;

/// <summary>
/// Scene singleton that VolumeShakers notify: registrations are passed on to every Shaker that
/// looks for its volumes through the observer.
/// </summary>
public class VolumeShakerObserver : Singleton<VolumeShakerObserver>
{
    public void RegistraVolume(VolumeShaker volume)
    {
        foreach (Shaker shaker in FindObjectsOfType<Shaker>())
            if (shaker.usaVolumi && shaker.metodoRicercaVolumi == Shaker.TipoRicercaVolumi.Observer)
                shaker.RegistraVolume(volume);
    }

    public void UnregistraVolume(VolumeShaker volume)
    {
        foreach (Shaker shaker in FindObjectsOfType<Shaker>())
            shaker.UnregistraVolume(volume);
    }

    // Lifecycle notices of a volume; the volume registers itself right after them.
    public void Awake(VolumeShaker volume) { }
    public void Start(VolumeShaker volume) { }
    public void OnEnable(VolumeShaker volume) { }
    public void OnDisable(VolumeShaker volume) { }
    public void OnDestroy(VolumeShaker volume) { }
}
