using Firebase;
using Firebase.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalveNor.Shared.Models
{
    internal class FirebaseWrapper : ModelBase
    {
        /// <summary>
        /// Initialization steps in order; Ready and Failed are the two end states.
        /// </summary>
        internal enum State
        {
            Blank,
            Checking,
            Fixing,
            /// <summary>
            /// Second dependency check, reached after the Fixing step.
            /// </summary>
            Checking2,
            GetReference,
            Ready,
            Failed
        }

        /// <summary>
        /// Preference key holding how many times initialization has been attempted.
        /// </summary>
        private static readonly string INITIALIZE_COUNT_PREF = "FirebaseInitializeCount";
        internal bool ready => false;
        internal bool initializing => false;
        internal int initializeCount = 0;
        internal StateMachine<State> stateMachine;
        internal FirebaseApp app { get; private set; }
        private event Action<bool> OnReady = null;
        /// <summary>
        /// Holds log messages and exceptions raised before the service is ready.
        /// </summary>
        private List<MessageQueueItem> messageQueue = null;
        private static FirebaseWrapper _instance = null;
        internal static FirebaseWrapper instance => _instance;

        internal void Initialize(Action<bool> callback = null) { }

        private void CheckDependencies(bool firstCheck)
        {
            // CheckAndFixDependenciesAsync may try to repair missing dependencies; the result is
            // handled on the main thread so Unity objects can be touched from the callback.
            FirebaseApp.CheckAndFixDependenciesAsync().ContinueWithOnMainThread(task =>
            {
                // firstCheck is passed through so the result handler can tell the initial check
                // from a later one.
                CheckDependenciesResult(task, firstCheck);
            });
        }

        private void CheckDependenciesResult(Task<DependencyStatus> task, bool firstCheck)
        {
        }

        private void TriggerReady(bool success, string trackingKey)
        {
        }

        private IEnumerator TrackCo(string trackingKey, int initializeCount) { yield break; }

        internal void LogMessage(Log.Type logType, string message) { }

        internal void LogException(Exception exception) { }

        internal override void Load() { }

        internal override void Save() { }

        /// <summary>
        /// One queued log entry; time records when it was raised, not when it is sent.
        /// </summary>
        private class MessageQueueItem
        {
            internal DateTime time;
            internal string message;
            internal Exception exception;
        }
    }
}
