/// <summary>
/// Whether an overlay covers the interface, which pauses the videos under it.
/// </summary>
public static class OverlayInterface
{
    public static bool isAnyActiveOverlay()
    {
        return BloccoUIManager.Instance != null && BloccoUIManager.Instance.overlay.activeInHierarchy;
    }
}
