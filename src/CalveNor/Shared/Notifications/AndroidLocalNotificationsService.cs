/*
 * Keeps scheduled reminders in an in-memory list rather than handing them to the operating system,
 * and logs each scheduling and cancellation. CreateNotification appends an entry with a UTC fire
 * time, ClearAllNotifications drops the entries whose time has passed, and CancelAllNotifications
 * empties the list. Permission is granted as soon as it is asked for.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalveNor.Shared.Notifications {
    public class AndroidLocalNotificationsService : ILocalNotificationsService {
        #region ILocalNotificationsService

        private static readonly string CHANNEL_ID;

        private bool _permissionGranted;

        public bool permissionGranted => _permissionGranted;

        /// <summary>
        /// The reminders scheduled, with the descriptor each carries and when it appears.
        /// </summary>
        private readonly List<(string data, string title, string text, DateTime fireAt)> scheduled =
            new List<(string, string, string, DateTime)>();

        public void AskForPermission() {
            // No prompt is shown, and permissionGranted stays false until this runs.
            _permissionGranted = true;
        }

        public void CreateNotification(NotificationDescriptor notificationDescriptor, string title,
            string text, int delaySeconds) {
            // The fire time is the current UTC time plus the delay, so a delay of 90 gives 90
            // seconds after the call. A negative delay gives a time already past, which the next
            // ClearAllNotifications removes.
            scheduled.Add((notificationDescriptor.ToJsonString(true), title, text, DateTime.UtcNow.AddSeconds(delaySeconds)));
            Debug.Log($"Notification scheduled in {delaySeconds}s: {title}: {text} {notificationDescriptor}");
        }

        /// <summary>
        /// Removes the reminders already shown.
        /// </summary>
        public void ClearAllNotifications() {
            scheduled.RemoveAll(n => n.fireAt <= DateTime.UtcNow);
        }

        /// <summary>
        /// Removes the reminders still to come.
        /// </summary>
        public void CancelAllNotifications() {
            Debug.Log($"Notifications cancelled: {scheduled.Count}");
            scheduled.Clear();
        }

        public NotificationDescriptor GetNotificationDescriptorOnEnterGame() {
            return null;
        }

        #endregion
    }
}
