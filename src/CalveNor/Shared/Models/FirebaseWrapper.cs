/*
 * Runs the Firebase dependency check and fix once and reports the outcome. A state machine moves
 * from Blank to Checking. If the first check fails, it passes through Fixing to Checking2 and
 * checks again, then ends in Ready or Failed. Callers start it with Initialize or wait on the
 * InitializeCo coroutine. Their callbacks gather in OnReady until the outcome is known, then each
 * fires once and the list is cleared. On success the default FirebaseApp is kept in app. Each new
 * start adds one to a start counter stored in PlayerPrefs.
 */
using Firebase;
using Firebase.Extensions;
using CalveNor.Shared.Firebase;
using CalveNor.Shared.Tracking;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace CalveNor.Shared.Models
{
    internal class FirebaseWrapper : ModelBase
    {
        internal enum State
        {
            Blank,
            Checking,
            Fixing,
            Checking2,
            GetReference,
            Ready,
            Failed
        }

        /// <summary>
        /// This key goes to PlayerPrefs as written, not through GetPrefKey, so it gets no
        /// storage-name prefix.
        /// </summary>
        private static readonly string INITIALIZE_COUNT_PREF = "FirebaseInitializeCount";
        /// <summary>
        /// True once initialization has ended, whether it succeeded or failed.
        /// </summary>
        internal bool ready => stateMachine.state == State.Ready || stateMachine.state == State.Failed;
        internal bool succeeded => stateMachine.state == State.Ready;
        /// <summary>
        /// False in Blank before the first Initialize and false again once Ready or Failed is
        /// reached.
        /// </summary>
        internal bool initializing => stateMachine.state != State.Blank && !ready;
        internal int initializeCount = 0;
        internal StateMachine<State> stateMachine;
        internal FirebaseApp app { get; private set; }
        internal event Action<bool> OnReady = null;
        /// <summary>
        /// Passed to Initialize by InitializeCo.
        /// </summary>
        internal Action<bool> initializeCallback;
        private List<MessageQueueItem> messageQueue = null;
        private static FirebaseWrapper _instance = null;
        internal static FirebaseWrapper instance => _instance;

        internal FirebaseWrapper()
        {
            // Each construction replaces the static instance, so instance returns the most
            // recently built wrapper.
            _instance = this;
            stateMachine = new StateMachine<State>();
        }

        /// <summary>
        /// Starts the dependency check once; the callback gets the result, at once if it is known.
        /// </summary>
        internal void Initialize(Action<bool> callback = null)
        {
            if (ready)
            {
                callback?.Invoke(succeeded);
                return;
            }
            // The callback is queued before the initializing check, so a caller arriving while a
            // check is running still gets the result.
            OnReady += callback;
            if (initializing) return;

            Load();
            // The counter goes up only when a new check starts, for example from a stored 4 to 5;
            // repeat calls during a check do not count.
            initializeCount++;
            Save();
            stateMachine.ChangeState(State.Checking);
            CheckDependencies(true);
        }

        internal IEnumerator InitializeCo()
        {
            // The loop ends on Ready or Failed alike; callers read succeeded afterwards.
            Initialize(initializeCallback);
            while (!ready) yield return null;
        }

        private void CheckDependencies(bool firstCheck)
        {
            // ContinueWithOnMainThread runs the result handling, state changes and callbacks on
            // Unity's main thread.
            FirebaseApp.CheckAndFixDependenciesAsync().ContinueWithOnMainThread(task =>
            {
                CheckDependenciesResult(task, firstCheck);
            });
        }

        private void CheckDependenciesResult(Task<DependencyStatus> task, bool firstCheck)
        {
            // A faulted or cancelled task, or any status other than Available, counts as a failed
            // check.
            if (task.Status == TaskStatus.RanToCompletion && task.Result == DependencyStatus.Available)
            {
                stateMachine.ChangeState(State.GetReference);
                app = FirebaseApp.DefaultInstance;
                TriggerReady(true, "FirebaseInitializeSuccess");
            }
            else if (firstCheck)
            {
                // One more check after the fix attempt.
                stateMachine.ChangeState(State.Fixing);
                stateMachine.ChangeState(State.Checking2);
                CheckDependencies(false);
            }
            else
            {
                TriggerReady(false, "FirebaseInitializeFailed");
            }
        }

        private void TriggerReady(bool success, string trackingKey)
        {
            stateMachine.ChangeState(success ? State.Ready : State.Failed);
            TrackingsManager.instance.Track(new FirebaseTracking(trackingKey));
            // The list is copied and cleared before invoking, so each queued callback runs once.
            var onReady = OnReady;
            OnReady = null;
            onReady?.Invoke(success);
        }

        private IEnumerator TrackCo(string trackingKey, int initializeCount) { yield break; }

        internal void LogMessage(Log.Type logType, string message) { }

        internal void LogException(Exception exception) { }

        internal override void Load() { initializeCount = PlayerPrefs.GetInt(INITIALIZE_COUNT_PREF, 0); }

        internal override void Save() { PlayerPrefs.SetInt(INITIALIZE_COUNT_PREF, initializeCount); }

        private class MessageQueueItem
        {
            internal DateTime time;
            internal string message;
            internal Exception exception;
        }
    }
}
