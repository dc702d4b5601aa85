using System;

using UnityEngine;
using Version = System.Version;

namespace CalveNor.Shared.Models {
    // Non-web app-storage
    internal class User : ModelBase {
        /// <summary>
        /// Key suffixes version the stored format; renaming one loses the previously saved value.
        /// </summary>
        private static readonly string FIRST_APP_VERSION_PREF = "user.firstAppVersion.v1",
            LAST_ANR_AT_PREF = "user.lastANRAt.v1",
            REMOVE_ADS_LAST_OPENED_AT_PREF = "user.removeAdsLastOpenedAt.v1",
            START_CONSENT_GIVEN_AT_PREF = "user.startConsentGivenAt.v1",
            TARGETED_ADS_PREF = "user.targetedAds.v1";

        public static User instance => null;

        internal string firstAppVersion {
            get => _firstAppVersion;
            private set => _firstAppVersion = value;
        }
        internal Version firstAppVersionAsVersion { get; private set; }
        internal bool removeAdsOpenedToday => false;
        internal bool startConsentGiven => false;
        /// <summary>
        /// Day key for comparison with removeAdsLastOpenedAt, which is kept as a string rather than
        /// a DateTime.
        /// </summary>
        private string today => null;
        private string _firstAppVersion;
        internal DateTime lastANRAt;
        internal string removeAdsLastOpenedAt;
        internal DateTime startConsentGivenAt;
        internal bool targetedAds;

        /// <summary>
        /// Override of the base storage name that prefixes stored keys for this model.
        /// </summary>
        private protected override string storageName => null;

        internal void AppInstalled() {
        }
        internal void RemoveAdsOpenedNow() {
        }

        override internal void Load() {
        }
        override internal void Save() {
        }
    }
}
