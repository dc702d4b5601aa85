/*
 * Supplies the shared notifications view with one schedule per configured entry, taking its day
 * and text.
 */
using CalveNor.Shared;
using CalveNor.Shared.Notifications;
using System.Collections.Generic;
using UnityEngine;

namespace CalveNor.Antistress.Views
{
    public class NotificationsView : NotificationsViewBase
    {
        public StringaTradotta[] notifications;

        private protected override IEnumerable<NotificationSchedule> notificationSchedules
        {
            get
            {
                // Runs lazily on enumeration; a null notifications array throws at that point.
                foreach (var notification in notifications)
                {
                    yield return new NotificationSchedule() { Day = notification.day, Message = notification.value };
                }
                yield break;
            }
        }
    }
}
