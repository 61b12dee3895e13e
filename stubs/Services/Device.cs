// Stand-ins for device and platform services: NativeShare, the Android notifications plug-in
// (NotificationManager, Notification), AndroidJavaObject and AndroidJavaClass, Unity Analytics,
// and the Google Play services types named in the game (names only). They record what they are
// given. DG.Tweening and UnityEngine.SceneManagement are imported by the game but unused: empty
// namespaces so that the imports compile.
using System;
using System.Collections.Generic;

/// <summary>
/// Records in public static lists and maps what the game passes to sharing, notifications, Android
/// Java calls and analytics; beyond a debug log, nothing reaches a device or service.
/// </summary>
public static class NativeShare
{
	public static readonly List<string> shared = new List<string>();

	public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText)
	{
		shared.Add(body + "|" + filePath);
		UnityEngine.Debug.Log("Shared " + filePath + ": " + body);
	}
}

public class Notification
{
	public readonly string smallIcon, title, text;
	public string contentInfo, largeIcon;
	public bool sound, sticky;
	public long[] vibrate;
	public int number;

	public Notification(string smallIcon, string title, string text)
	{
		this.smallIcon = smallIcon;
		this.title = title;
		this.text = text;
	}

	public void SetContentInfo(string info) { contentInfo = info; }

	public void EnableSound(bool on) { sound = on; }

	public void SetVibrate(long[] pattern) { vibrate = pattern; }

	public void SetLights(UnityEngine.Color32 color, int onMs, int offMs) { }

	public void SetLargeIcon(UnityEngine.Texture2D icon) { largeIcon = icon == null ? null : icon.name; }

	public void SetNumber(int n) { number = n; }

	public void SetSticky(bool on) { sticky = on; }
}

public static class NotificationManager
{
	// Scheduled notifications by id, with the delay in milliseconds.
	public static readonly Dictionary<int, Tuple<Notification, long>> scheduled = new Dictionary<int, Tuple<Notification, long>>();

	public static void ShowNotification(int id, Notification notification, long delayMs, long timeoutMs)
	{
		scheduled[id] = Tuple.Create(notification, delayMs);
		UnityEngine.Debug.Log("Notification " + id + " in " + delayMs / 1000 + " s: " + notification.title + " " + notification.text);
	}

	public static void Cancel(int id) { scheduled.Remove(id); }
}

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static readonly List<string> calls = new List<string>();
		public readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string method, params object[] args) { calls.Add(className + "." + method); }

		/// <summary>
		/// Returns a made-up value, "class.member" for a string, a new object so named, or the
		/// default, unlike Unity, which calls the Java method and converts its result.
		/// </summary>
		public T Call<T>(string method, params object[] args) { calls.Add(className + "." + method); return Make<T>(method); }

		public T GetStatic<T>(string field) { return Make<T>(field); }

		public T CallStatic<T>(string method, params object[] args) { calls.Add(className + "." + method); return Make<T>(method); }

		T Make<T>(string member)
		{
			if (typeof(T) == typeof(string))
				return (T)(object)(className + "." + member);
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(className + "." + member);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static string userId;
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static AnalyticsResult SetUserId(string id)
		{
			userId = id;
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult CustomEvent(string name, IDictionary<string, object> data)
		{
			events.Add(new KeyValuePair<string, IDictionary<string, object>>(name, data));
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

namespace DG.Tweening
{
	public static class DOTween { }
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }

	public class GoogleApiClient { }

	public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject { }
}
