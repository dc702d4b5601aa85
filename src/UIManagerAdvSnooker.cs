using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The snooker game's interface: its banner controller says what to do when going back from the
/// story before an ad.
/// </summary>
public class UIManagerAdvSnooker : MonoBehaviour
{
    [System.Serializable]
    public class ControllerBanner
    {
        /// <summary>
        /// Run when the story screen is left for an ad.
        /// </summary>
        public UnityEvent indietroStoryAction;
    }

    public static UIManagerAdvSnooker _instance;

    public ControllerBanner BannerController = new ControllerBanner();

    private void Awake()
    {
        _instance = this;
    }
}
