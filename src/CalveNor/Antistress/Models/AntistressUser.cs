using CalveNor.Shared.Constants;
using System;

namespace CalveNor.Antistress.Models
{
    /// <summary>
    /// User record with quiet-pack ownership, the interstitial count and the app's starts, stored under "user-1.0".
    /// </summary>
    internal class AntistressUser : CalveNor.Shared.Models.User
    {
        private static readonly string HAS_QUIET_PACK_PREF = "hasQuietPack:user";
        private static readonly string INTERSTITIAL_ADS_SHOWN_PREF = "interstitialAdsShown:user";
        private static readonly string LEVEL_PREF = "level:user";
        private static readonly string APP_STARTS_PREF = "appStarts:user";

        private static readonly Version FIRST_VERSION_WITH_INTERSTITIALS = new Version(1, 4);

        internal bool hasQuietPack;

        // How many ads have been shown since start.
        internal int interstitialAdsShown;

        internal int level;

        // How many times the app has been started.
        internal int appStarts;

        internal static AntistressUser instance { get; private set; }

        internal override void Load()
        {
            base.Load();
            // Base fields load first, then the extra values from their own preference keys.
            hasQuietPack = CellarDoor.GetBool(HAS_QUIET_PACK_PREF);
            interstitialAdsShown = CellarDoor.GetInt(INTERSTITIAL_ADS_SHOWN_PREF);
            level = CellarDoor.GetInt(LEVEL_PREF);
            appStarts = CellarDoor.GetInt(APP_STARTS_PREF);
        }

        internal override void Save()
        {
            base.Save();
            CellarDoor.SetBool(HAS_QUIET_PACK_PREF, hasQuietPack);
            CellarDoor.SetInt(INTERSTITIAL_ADS_SHOWN_PREF, interstitialAdsShown);
            CellarDoor.SetInt(LEVEL_PREF, level);
            CellarDoor.SetInt(APP_STARTS_PREF, appStarts);
        }

        public AntistressUser() : base("user-1.0")
        {
        }

        /// <summary>
        /// The static constructor creates and loads the single instance the first time the class is
        /// used.
        /// </summary>
        static AntistressUser()
        {
            instance = new AntistressUser();
            instance.Load();
        }
    }
}
