/*
 * Holds per-install user settings (first app version, last ANR time, the day Remove Ads was last
 * opened, consent time and the targeted-ads flag), read and written through ModelBase's pref
 * helpers under fixed keys.
 */
using System;

using UnityEngine;
using Version = System.Version;

namespace CalveNor.Shared.Models {
    // Non-web app-storage
    internal class User : ModelBase {
        private static readonly string FIRST_APP_VERSION_PREF = "user.firstAppVersion.v1",
            LAST_ANR_AT_PREF = "user.lastANRAt.v1",
            REMOVE_ADS_LAST_OPENED_AT_PREF = "user.removeAdsLastOpenedAt.v1",
            START_CONSENT_GIVEN_AT_PREF = "user.startConsentGivenAt.v1",
            TARGETED_ADS_PREF = "user.targetedAds.v1";

        /// <summary>
        /// Always returns null in this code.
        /// </summary>
        public static User instance => null;

        internal string firstAppVersion {
            get => _firstAppVersion;
            private set => _firstAppVersion = value;
        }
        internal Version firstAppVersionAsVersion { get; private set; }
        /// <summary>
        /// Compares UTC date strings in yyyy-MM-dd form, so the value switches at UTC midnight and
        /// not at local midnight.
        /// </summary>
        internal bool removeAdsOpenedToday => removeAdsLastOpenedAt == today;
        /// <summary>
        /// An unset consent time stays at DateTime's default value, which reads as no consent.
        /// </summary>
        internal bool startConsentGiven => startConsentGivenAt != default;
        private string today => DateTime.UtcNow.ToString("yyyy-MM-dd");
        private string _firstAppVersion;
        internal DateTime lastANRAt;
        internal string removeAdsLastOpenedAt;
        internal DateTime startConsentGivenAt;
        internal bool targetedAds;

        private protected override string storageName => "user";

        internal User(string storageId) {
            this.storageId = storageId;
        }

        /// <summary>
        /// Keeps the version the app was first installed with.
        /// </summary>
        internal void AppInstalled() {
            // Only the first call records a version; later calls keep the installed version and
            // skip the save.
            if (firstAppVersion != null) return;
            firstAppVersion = Application.version;
            Save();
        }
        internal void RemoveAdsOpenedNow() {
            removeAdsLastOpenedAt = today;
            Save();
        }

        /// <summary>
        /// Missing keys fall back to null strings, default DateTimes and false.
        /// </summary>
        override internal void Load() {
            firstAppVersion = GetPrefString(FIRST_APP_VERSION_PREF, null);
            lastANRAt = GetPrefDateTime(LAST_ANR_AT_PREF, default);
            removeAdsLastOpenedAt = GetPrefString(REMOVE_ADS_LAST_OPENED_AT_PREF, null);
            startConsentGivenAt = GetPrefDateTime(START_CONSENT_GIVEN_AT_PREF, default);
            targetedAds = GetPrefBool(TARGETED_ADS_PREF, false);
        }
        override internal void Save() {
            SetPrefString(FIRST_APP_VERSION_PREF, firstAppVersion);
            SetPrefDateTime(LAST_ANR_AT_PREF, lastANRAt);
            SetPrefString(REMOVE_ADS_LAST_OPENED_AT_PREF, removeAdsLastOpenedAt);
            SetPrefDateTime(START_CONSENT_GIVEN_AT_PREF, startConsentGivenAt);
            SetPrefBool(TARGETED_ADS_PREF, targetedAds);
        }
    }
}
