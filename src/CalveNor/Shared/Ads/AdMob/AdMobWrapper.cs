/*
 * Starts the AdMob SDK only after Firebase and tracks progress in a state machine. The states run
 * from Blank, through WaitForFirebase and WaitForOnlineAndEnoughMem when needed, to WaitForAdMob
 * and Ready, or end in Failed when Firebase reports failure. The constructor makes the new object
 * the static instance that ad classes use to build requests. Initialize subscribes its caller to
 * OnReady, which fires when startup completes or fails. CreateAppRequestBuilder adds session and
 * advertising-id extras to each request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

using System;

using GoogleMobileAds.Api;

using Gallelin.Common;

using CalveNor.Shared.Models;


namespace CalveNor.Shared.Ads.AdMob {


    class AdMobWrapper {

        internal enum State {
            Blank,
            WaitForFirebase,
            WaitForOnlineAndEnoughMem,
            WaitForAdMob,
            Ready,
            Failed
        }


        internal StateMachine<State> stateMachine;

        internal static readonly string TRACKING_NETWORK = "AdMob";


        float initializeStartedAt;

        bool? targetedAds = null;


        internal bool ready {
        
            get {

                return stateMachine.state == State.Ready;
            }
        }

        static AdMobWrapper _instance;

        internal static AdMobWrapper instance {

            get {

                return _instance;
            }
        }


        internal event Action OnReady;


        internal AdMobWrapper() {

            _instance = this;
            stateMachine = new StateMachine<State>();
        }


        /// <summary>
        /// The callback is subscribed even when the state is no longer Blank; in that case it runs
        /// only if OnReady fires later. Startup proceeds only from Blank and only with Firebase
        /// ready. If Firebase succeeded, it continues at once; otherwise the state becomes
        /// WaitForFirebase until Firebase raises OnReady. If Firebase is absent or not ready,
        /// nothing changes and the state stays Blank.
        /// </summary>
        internal void Initialize(Action callback) {

            Action action = () => {

                if(stateMachine.state != State.Blank) {
                    return;
                }

                var firebaseReady = FirebaseWrapper.instance != null && FirebaseWrapper.instance.ready;

                if(!firebaseReady) {

                    Debug.LogWarning("Firebase is not ready and AdMob ads are not loaded as a result but we are probably waiting for firebase initialization and going to start ads after that.");

                    return;
                }

                if(FirebaseWrapper.instance.succeeded) {

                    InitializeOnFirebaseReady(FirebaseWrapper.instance.ready);
                }
                else {

                    stateMachine.ChangeState(State.WaitForFirebase);

                    FirebaseWrapper.instance.OnReady += InitializeOnFirebaseReady;
                }
            };

            // we want to start AdMob later than firebase to properly track the stability of the devices and having the default configuration properly (from firebase) set

            OnReady += callback;

            action();
        }

        /// <summary>
        /// The handler is never removed from Firebase's event, so the state check makes repeated
        /// firings harmless. On failure, OnReady handlers run before the state becomes Failed, so
        /// ready is false inside them.
        /// </summary>
        void InitializeOnFirebaseReady(bool success) {

            if(stateMachine.state != State.Blank && stateMachine.state != State.WaitForFirebase) {
                return;
            }

            if(success) {
                WaitForOnlineAndEnoughMem(Application.internetReachability != NetworkReachability.NotReachable);
            } else {
                TriggerReady();
                stateMachine.ChangeState(State.Failed);
            }
        }

        void WaitForOnlineAndEnoughMem(bool connected) {
            if(stateMachine.state != State.Blank &&
                stateMachine.state != State.WaitForFirebase &&
                stateMachine.state != State.WaitForOnlineAndEnoughMem) {
                return;
            }

            // Waits only when the device is offline and enoughTimeAndMemoryPerformance is false.
            // If either condition is fine, startup goes on; for example, offline with enough
            // performance still proceeds.
            if(!connected && !CalveNor.Shared.Device.status.rightNow.enoughTimeAndMemoryPerformance) {

                Debug.LogWarning("Not connected to internet and device memory and performance seems to have reached the level preventing us to start ads so we are going to start ads after waiting of some time.");

                stateMachine.ChangeState(State.WaitForOnlineAndEnoughMem);

                // The state is checked again on the next scene change, by a handler that removes
                // itself when it runs.
                UnityAction<Scene, Scene> handler = null;
                handler = delegate(Scene oldScene, Scene newScene) {

                    SceneManager.activeSceneChanged -= handler;

                    if(stateMachine.state != State.WaitForOnlineAndEnoughMem) {
                        return;
                    }

                    WaitForOnlineAndEnoughMem(Application.internetReachability != NetworkReachability.NotReachable);
                };
                SceneManager.activeSceneChanged += handler;

                return;
            }

            if (stateMachine.state != State.Failed) {
                initializeStartedAt = Time.unscaledTime;
                // OnReady is raised while the state is WaitForAdMob, so handlers that read ready
                // see false; Ready is set just after them.
                MobileAds.Initialize((initStatus) => {
                    stateMachine.ChangeState(State.WaitForAdMob);
                    if (targetedAds != null) {
                        MobileAds.SetiOSAppPauseOnBackground((bool) targetedAds);
                    }

                    TriggerReady();
                    stateMachine.ChangeState(State.Ready);
                });
            }
        }

        /// <summary>
        /// Invokes the event without a null check, so it needs a subscriber. Initialize adds the
        /// caller's callback before any path that leads here.
        /// </summary>
        void TriggerReady() {

            OnReady();
        }

        /// <summary>
        /// Creates a fresh builder on each call and returns it unbuilt, so callers can add their
        /// own extras, as the banner does with placement_id. Of the stored player prefs, only the
        /// two advertising-id items are copied, each under its name prefixed with device_.
        /// </summary>
        internal AdRequest.Builder CreateAppRequestBuilder() {

            var builder = new AdRequest.Builder();

            builder.AddExtra("session_time_s", CalveNor.Shared.Device.status.rightNow.sessionTimeS.ToString());

            foreach(var item in CalveNor.Shared.Device.playerPrefs.items) {

                switch(item) {

                    case CalveNor.Shared.Device.playerPrefs.GooglePlayServicesAdvertisingId:
                    case CalveNor.Shared.Device.playerPrefs.GooglePlayServicesAdvertisingIdTrackingEnabled: {
                        builder.AddExtra("device_"+item, CalveNor.Shared.Device.playerPrefs.GetString(item));
                    }
                    break;
                }
            }

            return builder;
        }


    }

}
