using System.Collections;
using System.Collections.Generic;
using CalveNor.Shared.Firebase;
using CalveNor.Shared.Tracking;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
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

		public static LocalNotificationsManager instance => _instance ?? (_instance = new LocalNotificationsManager());
		public bool permissionGranted => localNotificationsService.permissionGranted;

		private LocalNotificationsManager()
		{
#if UNITY_ANDROID
			localNotificationsService = new AndroidLocalNotificationsService();
#else
			localNotificationsService = new DummyLocalNotificationsService();
#endif
		}

		public void AskForPermission()
		{
			askedForPermission = true;
			localNotificationsService.AskForPermission();
		}

		public void CreateNotification(NotificationDescriptor notificationDescriptor, string title, string text, int delaySeconds)
		{
			localNotificationsService.CreateNotification(notificationDescriptor, title, text, delaySeconds);
		}

		public void CancelAllNotifications()
		{
			localNotificationsService.CancelAllNotifications();
		}

		public void ClearAllNotifications()
		{
			localNotificationsService.ClearAllNotifications();
		}

		/// <summary>
		/// Reports which reminder opened the game, or null when none did.
		/// </summary>
		public NotificationDescriptor GetNotificationDescriptorOnEnterGame()
		{
			return localNotificationsService.GetNotificationDescriptorOnEnterGame();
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
			var json = new JObject { ["key"] = key };
			if (includeId) json["id"] = id;
			return json.ToString(Formatting.None);
		}

		internal static NotificationDescriptor FromJsonString(string dataString)
		{
			var json = JObject.Parse(dataString);
			return new NotificationDescriptor { id = (int?)json["id"] ?? 0, key = (string)json["key"] };
		}

		public override string ToString()
		{
			return ToJsonString(true);
		}
	}

	/// <summary>
	/// Subclasses supply the reminders to schedule through notificationSchedules; each entry pairs
	/// a day with a message. They are scheduled when the player leaves and cleared when the player
	/// comes back.
	/// </summary>
	public abstract class NotificationsViewBase : MonoBehaviour
	{
		private protected class NotificationSchedule
		{
			public string key;
			public int Day;
			public string Message;
		}

		private static readonly int SCHEDULE_INTERVAL;
		
		private int incrementalId;
		/// <summary>
		/// Holds the reminder ids handed out so far, so a set can be found and cancelled together.
		/// </summary>
		private HashSet<int> trackedIds = new HashSet<int>();
		private Coroutine scheduleCoroutine;
		private Coroutine scheduleAllCoroutine;
		private float lastScheduleAt;

		private protected abstract IEnumerable<NotificationSchedule> notificationSchedules { get; }

		public void Start()
        {
			InitOnEnterGame();
		}

		public void OnApplicationPause(bool paused)
        {
			// The routine has no wait, so it schedules everything before the app is paused.
			if (paused)
				scheduleAllCoroutine = StartCoroutine(ScheduleAllCo());
			else
				InitOnEnterGame();
		}

		private void InitOnEnterGame()
		{
			var descriptor = LocalNotificationsManager.instance.GetNotificationDescriptorOnEnterGame();
			if (descriptor != null)
				StartCoroutine(TrackClickCo(descriptor.key));
			CancelAll();
		}

		private IEnumerator SchedulerCo()
		{
			return null;
		}

		private IEnumerator ScheduleAllCo()
		{
			CancelAll();
			foreach (var schedule in notificationSchedules)
			{
				var descriptor = new NotificationDescriptor { id = ++incrementalId, key = schedule.key ?? "day" + schedule.Day };
				trackedIds.Add(descriptor.id);
				LocalNotificationsManager.instance.CreateNotification(descriptor, Application.productName, schedule.Message, schedule.Day * 24 * 60 * 60);
			}
			yield break;
		}

		private void CancelAll()
		{
			LocalNotificationsManager.instance.CancelAllNotifications();
			LocalNotificationsManager.instance.ClearAllNotifications();
			trackedIds.Clear();
		}

		private IEnumerator TrackClickCo(string key)
		{
			TrackingsManager.instance.Track(new FirebaseTracking("NotificationOpened_" + key));
			yield break;
		}
	}
}
