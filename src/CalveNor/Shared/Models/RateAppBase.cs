/*
 * Counts rate-app triggers for one stored instance and decides whether a rating prompt should be
 * shown. Trigger adds to the counters, asks ShouldAskNow, and saves. Load should run first so the
 * limits apply to the stored counts. The counters live under keys prefixed by the concrete type
 * name and storageId.
 */
using System.Collections.Generic;
using CalveNor.Shared.Presenters;
using UnityEngine;

namespace CalveNor.Shared.Models
{
    internal abstract class RateAppBase : ModelBase
    {
        /// <summary>
        /// GetPrefKey adds the storage prefix to these names, so a full key reads like
        /// "&lt;TypeName&gt;.&lt;storageId&gt;.RateAppBase.AskedCount".
        /// </summary>
        private static readonly string ASKED_COUNT_PREF = "RateAppBase.AskedCount";
        private static readonly string DISLIKED_PREF = "RateAppBase.Disliked";
        private static readonly string LAST_TRIGGER_IN_SESSION_PREF = "RateAppBase.LastTriggerInSession";
        private static readonly string RATED_PREF = "RateAppBase.Rated";
        private static readonly string TRIGGERS_COUNT_PREF = "RateAppBase.TriggersCount";
        private static readonly string TRIGGERS_IN_SESSION_COUNT_PREF = "RateAppBase.TriggersInSessionCount";

        internal enum RateConditions
        {
            OnLevelUp,
            OnQuietPackMigration
        }

        /// <summary>
        /// Subclasses can override this limit on prompts.
        /// </summary>
        internal virtual int maxRateCount => 3;
        internal int askedCount = 0;
        internal bool disliked = false;
        internal int lastTriggerInSession = 0;
        internal int triggersCount = 0;
        internal int triggersInSessionCount = 0;
        internal bool rated = false;

        /// <summary>
        /// Player levels whose level-up may ask, the next one first.
        /// </summary>
        private protected readonly List<int> OnLevelTriggers = new List<int> { 3, 5, 10 };

        private protected RateAppBase(string storageId)
        {
            this.storageId = storageId;
        }

        /// <summary>
        /// For example, with askedCount 2 and the limit 3, this returns true and Trigger raises
        /// askedCount to 3, so the next call returns false. Rating or disliking stops the prompts
        /// at once.
        /// </summary>
        private protected virtual bool ShouldAskNow() => !rated && !disliked && askedCount < maxRateCount;

        internal virtual bool Trigger()
        {
            // Both counters rise on every call, whether or not a prompt follows.
            triggersCount++;
            triggersInSessionCount++;
            var ask = ShouldAskNow();
            if (ask) askedCount++;
            // Saved on every call, so the counters persist even when no prompt is shown.
            Save();
            return ask;
        }

        /// <summary>
        /// Fires the condition when the remote rate-app settings name it, or when none arrived.
        /// </summary>
        private protected bool TriggerConditionForGivenConfig(string config, RateConditions condition) =>
            (config == "" || config.Contains(condition.ToString())) && Trigger();

        internal override void Load()
        {
            askedCount = GetPrefInt(ASKED_COUNT_PREF, 0);
            disliked = GetPrefBool(DISLIKED_PREF, false);
            lastTriggerInSession = GetPrefInt(LAST_TRIGGER_IN_SESSION_PREF, 0);
            rated = GetPrefBool(RATED_PREF, false);
            triggersCount = GetPrefInt(TRIGGERS_COUNT_PREF, 0);
            triggersInSessionCount = GetPrefInt(TRIGGERS_IN_SESSION_COUNT_PREF, 0);
        }

        internal override void Save()
        {
            SetPrefInt(ASKED_COUNT_PREF, askedCount);
            SetPrefBool(DISLIKED_PREF, disliked);
            SetPrefInt(LAST_TRIGGER_IN_SESSION_PREF, lastTriggerInSession);
            SetPrefBool(RATED_PREF, rated);
            SetPrefInt(TRIGGERS_COUNT_PREF, triggersCount);
            SetPrefInt(TRIGGERS_IN_SESSION_COUNT_PREF, triggersInSessionCount);
        }
    }
}
