// The Google Mobile Ads stand-in's own state: the ads shown since the last reset and the rewards a test granted; HostAds.cs shows it to the host.
using System;
using System.Collections.Generic;

namespace StandIn
{
    internal static class AdsStandIn
    {
        internal static readonly List<(string kind, string adUnitId)> shown = new List<(string, string)>();
        internal static readonly Queue<(double amount, string type)> grantedRewards = new Queue<(double, string)>();
        static int responses;

        static AdsStandIn() { Host.Resetting += () => { shown.Clear(); grantedRewards.Clear(); responses = 0; }; }

        internal static void Shown(string kind, string adUnitId) => shown.Add((kind, adUnitId));

        /// The reward a test granted for the next shown rewarded ad, if any; never otherwise.
        internal static bool TakeReward(out double amount, out string type)
        {
            amount = 0; type = null;
            if (grantedRewards.Count == 0) return false;
            (amount, type) = grantedRewards.Dequeue();
            return true;
        }

        internal static string NextResponseId() => "standin-response-" + (++responses);

        /// Ad loads and SDK start answer on the next frame, from the frame loop.
        internal static void NextFrame(Action action) => FramePump.NextFrame(action);
    }
}
