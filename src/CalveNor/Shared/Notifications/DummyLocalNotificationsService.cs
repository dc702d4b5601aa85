/*
 * Implements the notification service with empty bodies: nothing is scheduled, cleared or
 * cancelled, permissionGranted stays false because nothing sets it, and entering the game yields
 * no descriptor.
 */
namespace CalveNor.Shared.Notifications {
    public class DummyLocalNotificationsService : ILocalNotificationsService {
        #region ILocalNotificationsService

        private bool _permissionGranted;

        public bool permissionGranted => _permissionGranted;

        public void AskForPermission() {
        }

        public void CreateNotification(NotificationDescriptor notificationDescriptor, string title, string text,
            int delaySeconds) {
        }

        public void CancelNotification(int id) {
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
