/*
 * Rate-app prompt rules for this app: an extra level-3 step before the shared check, and a
 * quiet-pack migration trigger; one instance is created and loaded on first use of the class.
 */
using CalveNor.Shared.Models;
using CalveNor.Shared.Trackings;
using UnityEngine;

namespace CalveNor.Antistress.Models
{
    internal class RateApp : RateAppBase
    {
        private static readonly string RATED_PLAYERPREF = "rateapp";
        private static RateApp _instance;
        internal static RateApp instance => _instance;

        private protected override bool ShouldAskNow()
        {
            {
                int level = AntistressUser.instance.level;
                // this stops the player level to update right after the CheckLevelTriggerStar. Giving an extra level where the player
                // wont get asked but will level up.
                if (level == 3)
                {
                    UnityEngine.Debug.Log($"Player level is 3 on check, for triggers ({OnLevelTriggers[0]}, {OnLevelTriggers[1]}), re-adding {OnLevelTriggers[0]}.");
                    // Duplicates the first trigger at the front, e.g. (3, 5) becomes (3, 3, 5);
                    // every level-3 call adds another copy.
                    OnLevelTriggers.Insert(0, OnLevelTriggers[0]);
                }
            }

            return base.ShouldAskNow();
        }

        internal void TriggerOnQuietPackMigration()
        {
            var rateAppConfig = RemoteConfigModel.instance.GetModelConfig(RemoteConfigModel.RateAppConfigModel);
            // Reads the rate-app settings under the "rateAppConfig" key and checks them against
            // the migration condition.
            TriggerConditionForGivenConfig(rateAppConfig, RateConditions.OnQuietPackMigration);
        }

        internal override void Load()
        {
            base.Load();
        }

        public RateApp() : base("rateapp-0.1")
        {
        }

        static RateApp()
        {
            _instance = new RateApp();
            _instance.Load();
        }
    }
}
