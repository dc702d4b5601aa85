/*
 * Static logging front end that forwards messages and exceptions to subscribers of two events.
 * Delivery is handed to MainDispatcher.Post as a deferred action. Initialize subscribes empty
 * handlers once, so the null checks in each level method pass after it has run. Debug calls take
 * effect only in builds where QA is defined.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace CalveNor.Shared
{
    internal class Log
    {
        internal enum Type
        {
            Debug,
            Info,
            Warning,
            Error
        }

        private static bool initialized;
        internal static event Action<Type, string> MessageAppender;
        internal static event Action<Exception> ExceptionAppender;

        internal static void Initialize()
        {
            // Repeat calls return here; without this guard, each call would add another pair of
            // handlers.
            if (initialized) return;
            initialized = true;

            FilterLogging(false);
        }

        private static void FilterLogging(bool filter)
        {
            // Even an empty handler makes the event non-null, and the level methods need that
            // before they post anything.
            MessageAppender += (field, message) =>
            {
            };
            ExceptionAppender += (e) =>
            {
            };
        }

        /// <summary>
        /// The compiler removes calls to this method, along with evaluation of their argument,
        /// unless QA is defined where the call is made.
        /// </summary>
        [Conditional("QA")]
        internal static void Debug(string message)
        {
            if (MessageAppender == null) return;
            InternalLog(Type.Debug, LogType.Log, message);
        }

        internal static void Info(string message)
        {
            if (MessageAppender == null) return;
            InternalLog(Type.Info, LogType.Log, message);
        }

        internal static void Warning(string message)
        {
            if (MessageAppender == null) return;
            InternalLog(Type.Warning, LogType.Warning, message);
        }

        internal static void Error(string message)
        {
            if (MessageAppender == null) return;
            InternalLog(Type.Error, LogType.Error, message);
        }

        internal static void Exception(Exception e)
        {
            if (ExceptionAppender == null) return;
            // The event field is read when the posted action runs, so the handlers subscribed at
            // that moment are the ones invoked.
            MainDispatcher.Post(() => ExceptionAppender(e));
        }

        private static void InternalLog(Type logType, LogType unityLogType, string message)
        {
            MainDispatcher.Post(() =>
            {
                // Subscribers receive this file's Type category, not Unity's LogType.
                MessageAppender(logType, message);
            });
        }
    }
}
