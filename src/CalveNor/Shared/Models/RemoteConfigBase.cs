/*
 * Loads app settings from Firebase Remote Config through a state machine that runs one step at a
 * time once Firebase reports ready: set defaults, record user properties, fetch, check the result,
 * activate, then copy values into properties. Asynchronous steps move the machine on from their
 * task continuations, and synchronous steps change state directly. Callers start it with
 * Initialize or InitializeCo, can poll initialized or wait with a timeout, and later call Load to
 * refetch or reread. Subclasses add keys by overriding RetrieveValues and reading them with
 * GetConfigValue.
 */
using Firebase.RemoteConfig;
using CalveNor.Shared.Auth;
using CalveNor.Shared.Core;
using CalveNor.Shared.Firebase;
using CalveNor.Shared.Tracking;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalveNor.Shared.Models
{
    abstract class RemoteConfigBase : ModelBase
    {
        /// <summary>
        /// Assigned by subclasses; instance exposes it read-only.
        /// </summary>
        private protected static RemoteConfigBase _instance;
        internal static RemoteConfigBase instance => _instance;

        internal int adsInterstitialsInterval { get; private set; }
        internal int adsMinFreeRam { get; private set; }

        internal string expiredVersions { get; private set; }
        internal bool isAppVersionExpired
        {
            get
            {
                // True only when a list arrived and the current version text appears in it as a
                // substring, e.g. list "1.0.2,1.0.3" with version 1.0.3 gives true.
                return !expiredVersions.IsNullOrEmpty() && expiredVersions.Contains(VersionUtils.GetApplicationVersion);
            }
        }

        internal int trackingsLogstashSampling { get; private set; }

        /// <summary>
        /// False until the retrieveValues step finishes, and it stays false if the machine reaches
        /// Failed.
        /// </summary>
        internal bool initialized { get { return stateMachine.IsInState(State.Initialized); } }


        internal StateMachine<State> stateMachine;
        /// <summary>
        /// Looked up on each access, so it follows FirebaseManager's current instance and can be
        /// null, which ensureInit, GetModelConfig and Load check.
        /// </summary>
        private protected FirebaseRemoteConfig firebaseRemoteConfig { get { return FirebaseManager.instance.remoteConfig; } }

        DateTime? initializeStartedAt;
        readonly Dictionary<string, string> setUserProperties = new Dictionary<string, string>();
        float initializationDelay;

        /// <summary>
        /// Remote Config keys, shared by the defaults and the value reads.
        /// </summary>
        const string
        ADS_INTERSTITIALS_INTERVAL_PREF = "adsInterstitialsInterval",
        ADS_MIN_FREE_RAM_PREF = "adsMinFreeRam",
        EXPIRED_VERSIONS_PREF = "expiredVersions",
        TRACKINGS_LOGSTASH_SAMPLING_PREF = "trackingsLogstashSampling";

        /// <summary>
        /// Only SetDefaults through RetrieveValues get a state function in Initialize; Blank,
        /// WaitForFirebase, Initialized and Failed have none registered here.
        /// </summary>
        internal enum State
        {
            Blank,
            WaitForFirebase,
            SetDefaults,
            EnsureInit,
            Fetch,
            CheckFetchResult,
            Activate,
            RetrieveValues,
            Initialized,
            Failed
        }

        /// <summary>
        /// Reads each key from the active config, fetched or default; an override that skips this
        /// base call leaves these four properties unset.
        /// </summary>
        private protected virtual void RetrieveValues()
        {
            GetConfigValue(ADS_INTERSTITIALS_INTERVAL_PREF, configValue => adsInterstitialsInterval = configValue.LongValue.ToInt32());
            GetConfigValue(ADS_MIN_FREE_RAM_PREF, value => adsMinFreeRam = value.LongValue.ToInt32());
            GetConfigValue(EXPIRED_VERSIONS_PREF, value => expiredVersions = value.StringValue);
            GetConfigValue(TRACKINGS_LOGSTASH_SAMPLING_PREF, configValue => trackingsLogstashSampling = configValue.LongValue.ToInt32());
        }

        internal void Initialize()
        {
            // The machine then idles until OnFirebaseReady moves it to SetDefaults.
            initializeStartedAt = TimeManager.utcNow;
            StateMachine<State>.StateFunction setDefaults = delegate
            {
                var defaults = new Dictionary<string, object>();

                // expiredVersions gets no default here.
                defaults.Add(ADS_INTERSTITIALS_INTERVAL_PREF, 3);
                defaults.Add(ADS_MIN_FREE_RAM_PREF, 15);
                defaults.Add(TRACKINGS_LOGSTASH_SAMPLING_PREF, 5);

                // ContinueWith runs whether the task succeeded or faulted, so the pipeline moves
                // on either way; the same holds for fetch and activate below.
                firebaseRemoteConfig.SetDefaultsAsync(defaults).ContinueWith(delegate
                {
                    stateMachine.ChangeState(State.EnsureInit);
                });
                return null;
            };

            StateMachine<State>.StateFunction ensureInit = delegate
            {
                if (firebaseRemoteConfig == null)
                {
                    stateMachine.ChangeState(State.Failed);
                    return null;
                }

                // These calls only record the player's language, points, paying status,
                // subscription and identity type in setUserProperties.
                SetUserProperty(LanguageManager.CURRENT_LANGUAGE_PREF, LanguageManager.instance.language);
                SetUserProperty(AuthManager.POINTS_PREF, AuthManager.instance.user.points.ToString());
                SetUserProperty(AuthManager.IS_PAYING_PLAYER_PREF, AuthManager.instance.user.isPayingPlayer.ToString());
                SetUserProperty(AuthManager.SUBSCRIPTION_CODE_PREF, AuthManager.instance.user.subscription.code);
                SetUserProperty(AuthManager.IS_ANONYMOUS_PREF, AuthManager.instance.user.identityType.ToString());

                stateMachine.ChangeState(State.Fetch);
                return null;
            };

            StateMachine<State>.StateFunction fetch = delegate
            {
                // The 60-second cache expiration lets a fetch within that window of the last
                // successful one be served from cache.
                firebaseRemoteConfig.FetchAsync(TimeSpan.FromSeconds(60)).ContinueWith(delegate
                {
                    stateMachine.ChangeState(State.CheckFetchResult);
                });
                return null;
            };

            StateMachine<State>.StateFunction checkFetchResult = delegate
            {
                // A failed or throttled fetch still activates, leaving earlier fetched or default
                // values in use; only a success is tracked.
                if (firebaseRemoteConfig.Info == null || firebaseRemoteConfig.Info.LastFetchStatus != LastFetchStatus.Success)
                {
                    stateMachine.ChangeState(State.Activate); // just go on with the activation
                    return null;
                }

                TrackingsManager.instance.Track(new FirebaseTracking("RemoteConfigFetchSuccess"));
                stateMachine.ChangeState(State.Activate);
                return null;
            };

            StateMachine<State>.StateFunction activate = delegate
            {
                firebaseRemoteConfig.ActivateAsync().ContinueWith(delegate
                {
                    stateMachine.ChangeState(State.RetrieveValues);
                });
                return null;
            };

            // Marking Initialized is what ends the WaitForInitializedCo and
            // TrackInitializationDelay loops.
            StateMachine<State>.StateFunction retrieveValues = delegate
            {
                RetrieveValues();

                stateMachine.ChangeState(State.Initialized);
                return null;
            };

            // The machine is built before Firebase is requested, so OnFirebaseReady finds
            // stateMachine already set.
            SortedDictionary<State, StateMachine<State>.State> states = new SortedDictionary<State, StateMachine<State>.State>();
            states.Add(State.SetDefaults, setDefaults);
            states.Add(State.EnsureInit, ensureInit);
            states.Add(State.Fetch, fetch);
            states.Add(State.CheckFetchResult, checkFetchResult);
            states.Add(State.Activate, activate);
            states.Add(State.RetrieveValues, retrieveValues);

            stateMachine = new StateMachine<State>(this, states);

            FirebaseManager.instance.RequestFlavorForApp(BuildFlavorManager.instance.currentFlavor, OnFirebaseReady);
        }

        /// <summary>
        /// Starts the pipeline and waits up to ten seconds for it; start-up goes on either way.
        /// </summary>
        internal IEnumerator InitializeCo()
        {
            Initialize();
            // A timeout ends the wait without error; initialized stays false and the pipeline
            // keeps running.
            yield return WaitForInitializedCo(10f);
        }

        void OnFirebaseReady(bool success)
        {
            // A Firebase start-up failure skips defaults and retrieval, so the properties keep
            // their field defaults of zero or null.
            if (!success)
            {
                stateMachine.ChangeState(State.Failed);
                return;
            }

            stateMachine.ChangeState(State.SetDefaults);
        }

        /// <summary>
        /// Keeps the latest value per key, overwriting an earlier one.
        /// </summary>
        internal void SetUserProperty(string key, string value)
        {
            if (setUserProperties.ContainsKey(key))
            {
                setUserProperties[key] = value;
            }
            else
            {
                setUserProperties.Add(key, value);
            }
        }

        /// <summary>
        /// Used by Load before initialization; fetches with the default cache expiration and calls
        /// CheckFetchResult directly rather than through the state machine.
        /// </summary>
        void Fetch()
        {
            firebaseRemoteConfig.FetchAsync().ContinueWith(delegate
            {
                CheckFetchResult();
            });
        }

        /// <summary>
        /// Here a failed fetch ends in Failed without activating; a success activates, rereads
        /// values and marks Initialized.
        /// </summary>
        void CheckFetchResult()
        {
            if (firebaseRemoteConfig.Info == null || firebaseRemoteConfig.Info.LastFetchStatus != LastFetchStatus.Success)
            {
                stateMachine.ChangeState(State.Failed);
                return;
            }

            TrackingsManager.instance.Track(new FirebaseTracking("RemoteConfigFetchSuccess"));

            firebaseRemoteConfig.ActivateAsync().ContinueWith(delegate
            {
                RetrieveValues();
                stateMachine.ChangeState(State.Initialized);
            });
        }

        internal IEnumerator WaitForInitializedCo(float timeout)
        {
            // Uses scaled Time.time and checks once per frame; with timeout 10 it exits on the
            // first frame more than ten seconds after start.
            var start = Time.time;
            while (!initialized)
            {
                if (Time.time - start > timeout)
                {
                    break;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Checks every five real seconds: if initialization finishes between 10 and 15 seconds,
        /// two checks fail, initializationDelay reaches 10, and the third check tracks the event
        /// once and stops.
        /// </summary>
        internal IEnumerator TrackInitializationDelay()
        {
            while (true)
            {
                yield return new WaitForSecondsRealtime(5);
                if (initialized)
                {
                    TrackingsManager.instance.Track(new FirebaseTracking("RemoteConfigInitializationDelay"));
                    yield break;
                }
                initializationDelay += 5;
            }
        }

        /// <summary>
        /// The settings kept under key, as text (empty when none arrived).
        /// </summary>
        internal string GetModelConfig(string key) => firebaseRemoteConfig?.GetValue(key).StringValue ?? "";

        /// <summary>
        /// Reads synchronously and invokes the callback immediately with whatever value Firebase
        /// holds.
        /// </summary>
        private protected void GetConfigValue(string key, Action<ConfigValue> successCallback)
        {
            ConfigValue configValue = firebaseRemoteConfig.GetValue(key);
            successCallback(configValue);
        }

        /// <summary>
        /// Does nothing without Remote Config; before initialization it starts a standalone fetch,
        /// afterwards it only rereads the active values without fetching.
        /// </summary>
        internal override void Load()
        {
            if (firebaseRemoteConfig == null)
            {
                return;
            }

            if (!initialized)
            {
                Fetch();
            }
            else
            {
                RetrieveValues();
            }
        }

        internal override void Save()
        {
            
        }
    }
}
