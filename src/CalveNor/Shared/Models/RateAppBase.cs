using CalveNor.Shared.Presenters;
using UnityEngine;

namespace CalveNor.Shared.Models
{
    /// <summary>
    /// Decides when to show the rate-app prompt and persists the player's answers and trigger
    /// counts.
    /// </summary>
    internal abstract class RateAppBase : ModelBase
    {
        private static readonly string ASKED_COUNT_PREF = "RateAppBase.AskedCount";
        private static readonly string DISLIKED_PREF = "RateAppBase.Disliked";
        private static readonly string LAST_TRIGGER_IN_SESSION_PREF = "RateAppBase.LastTriggerInSession";
        private static readonly string RATED_PREF = "RateAppBase.Rated";
        private static readonly string TRIGGERS_COUNT_PREF = "RateAppBase.TriggersCount";
        private static readonly string TRIGGERS_IN_SESSION_COUNT_PREF = "RateAppBase.TriggersInSessionCount";

        /// <summary>
        /// Upper limit on how often the player may be asked.
        /// </summary>
        internal virtual int maxRateCount => 0;
        internal int askedCount = 0;
        internal bool disliked = false;
        internal int lastTriggerInSession = 0;
        internal int triggersCount = 0;
        internal int triggersInSessionCount = 0;
        internal bool rated = false;

        /// <summary>
        /// Subclass rule for whether a trigger should show the prompt now.
        /// </summary>
        private protected abstract bool ShouldAskNow();

        /// <summary>
        /// Returns true when the prompt should be shown for this trigger.
        /// </summary>
        internal virtual bool Trigger() => false;

        internal override void Load() { }

        internal override void Save() { }
    }
}
