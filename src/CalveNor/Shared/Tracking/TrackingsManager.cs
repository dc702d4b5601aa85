/*
 * Writes each Firebase tracking's name to the Unity log, prefixed "[Firebase]", through one shared
 * instance.
 */
using CalveNor.Shared.Firebase;
using UnityEngine;

namespace CalveNor.Shared.Tracking
{
    internal class TrackingsManager
    {
        internal static TrackingsManager instance { get; } = new TrackingsManager();

        internal void Track(FirebaseTracking tracking) => Debug.Log("[Firebase] " + tracking.name);
    }
}
