/*
 * Contract for local notifications: a permission flag and request, scheduling with a title, text
 * and delay in seconds, reading a descriptor on entering the game, and clearing or cancelling all
 * notifications.
 */
namespace CalveNor.Shared.Notifications
{
  public interface ILocalNotificationsService
  {
    bool permissionGranted { get; }
    void AskForPermission();
    void CreateNotification(NotificationDescriptor notificationDescriptor, string title, string text, int delaySeconds);
    NotificationDescriptor GetNotificationDescriptorOnEnterGame();
    void ClearAllNotifications();
    void CancelAllNotifications();
  }
}
