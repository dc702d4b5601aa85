using UnityEngine;

namespace CalveNor.Shared.Notifications {
    /// <summary>
    /// Android implementation of local reminder notifications.
    /// </summary>
    public class AndroidLocalNotificationsService : ILocalNotificationsService {
        #region ILocalNotificationsService

        private static readonly string CHANNEL_ID;

        /// <summary>
        /// Exposed read-only through permissionGranted.
        /// </summary>
        private bool _permissionGranted;

        public bool permissionGranted => _permissionGranted;

        public void AskForPermission() {
        }

        /// <summary>
        /// Schedules a reminder to appear after delaySeconds.
        /// </summary>
        public void CreateNotification(NotificationDescriptor notificationDescriptor, string title,
            string text, int delaySeconds) {
        }

        public void ClearAllNotifications() {
        }

        public void CancelAllNotifications() {
        }

        public NotificationDescriptor GetNotificationDescriptorOnEnterGame() {
            return null;
        }

        #endregion
    }
}
