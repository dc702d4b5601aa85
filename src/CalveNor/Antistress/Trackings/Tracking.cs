/*
 * Static events for level begin, finish and quit, raised through the singleton's Track methods for
 * whichever trackers have subscribed.
 */
using System;

namespace CalveNor.Antistress.Trackings
{
    internal class Tracking : CalveNor.Shared.Trackings.TrackingBase
    {
        private static Tracking _instance = new Tracking();
        internal static Tracking instance => _instance;

        /// <summary>
        /// Each event starts with an empty delegate, so raising it with no subscribers does nothing
        /// rather than throw.
        /// </summary>
        internal static event Action<string> OnLevelBegin = delegate { };
        internal static event Action<string, float> OnLevelFinished = delegate { };
        internal static event Action<string, float> OnLevelQuit = delegate { };

        private Tracking() : base()
        {
        }

        internal void TrackLevelBegin(string levelName)
        {
            if (OnLevelBegin != null)
            {
                OnLevelBegin(levelName);
            }
        }

        internal void TrackLevelQuit(string levelName, float playTime)
        {
            if (OnLevelQuit != null)
            {
                OnLevelQuit(levelName, playTime);
            }
        }

        /// <summary>
        /// Finish and quit pass the level name plus a play-time value from the caller.
        /// </summary>
        internal void TrackLevelFinished(string levelName, float playTime)
        {
            if (OnLevelFinished != null)
            {
                OnLevelFinished(levelName, playTime);
            }
        }
    }
}
