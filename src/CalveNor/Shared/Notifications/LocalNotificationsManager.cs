using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalveNor.Shared.Notifications
{
	/// <summary>
	/// Exposes the notification operations through a single shared instance; callers should reach
	/// it via instance rather than constructing their own.
	/// </summary>
	public class LocalNotificationsManager : ILocalNotificationsService
	{
		private static LocalNotificationsManager _instance;
		private ILocalNotificationsService localNotificationsService;
		private bool tokenReceived;
		private bool askedForPermission;

		public static LocalNotificationsManager instance => _instance;
		public bool permissionGranted { get; }

		public void AskForPermission()
		{
		}

		public void CreateNotification(NotificationDescriptor notificationDescriptor, string title, string text, int delaySeconds)
		{
		}

		public void CancelAllNotifications()
		{
		}

		public void ClearAllNotifications()
		{
		}

		/// <summary>
		/// Reports which reminder opened the game; currently returns null, so callers must handle
		/// that case.
		/// </summary>
		public NotificationDescriptor GetNotificationDescriptorOnEnterGame()
		{
			return null;
		}
	}

	public class NotificationDescriptor
	{
		internal int id;
		internal string key;

		/// <summary>
		/// The includeId flag decides whether id goes into the serialized form alongside key.
		/// </summary>
		internal string ToJsonString(bool includeId)
		{
			return null;
		}

		internal static NotificationDescriptor FromJsonString(string dataString)
		{
			return null;
		}

		public override string ToString()
		{
			return null;
		}
	}

	/// <summary>
	/// Subclasses supply the reminders to schedule through notificationSchedules; each entry pairs
	/// a key and text with a delay.
	/// </summary>
	public abstract class NotificationsViewBase : MonoBehaviour
	{
		private protected class NotificationSchedule
		{
			public string key;
			public int delay;
			public string text;
		}

		private static readonly int SCHEDULE_INTERVAL;
		
		private int incrementalId;
		/// <summary>
		/// Holds the reminder ids handed out so far, so a set can be found and cancelled together.
		/// </summary>
		private HashSet<int> trackedIds;
		private Coroutine scheduleCoroutine;
		private Coroutine scheduleAllCoroutine;
		private float lastScheduleAt;

		private protected abstract IEnumerable<NotificationSchedule> notificationSchedules { get; }

		public void Start()
        {
		}

		public void OnApplicationPause(bool paused)
        {
		}

		private void InitOnEnterGame()
		{
		}

		private IEnumerator SchedulerCo()
		{
			return null;
		}

		private IEnumerator ScheduleAllCo()
		{
			return null;
		}

		private void CancelAll()
		{
		}

		private IEnumerator TrackClickCo(string key)
		{
			return null;
		}
	}
}
