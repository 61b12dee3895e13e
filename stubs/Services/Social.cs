// Stand-in for sign-in and achievements (UnityEngine.Social, UnityEngine.SocialPlatforms and its
// GameCenter namespace, GooglePlayGames.PlayGamesPlatform): a sign-in service is not rebuilt. A
// local user signs in; the achievements and scores reported to it are kept for the Load* calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
		string leaderboardID { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform { }
}

namespace UnityEngine
{
	public static class Social
	{
		class User : ILocalUser
		{
			public bool authenticated { get; set; }
			/// <summary>
			/// A fixed id, where a real platform gives the signed-in account's id.
			/// </summary>
			public string id { get { return "local-user"; } }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback?.Invoke(true);
			}
		}

		class Entry : IScore, IAchievement
		{
			public string userID { get; set; }
			public long value { get; set; }
			public string leaderboardID { get; set; }
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100; } }
		}

		static User user = new User();
		static readonly List<Entry> achievements = new List<Entry>();
		static readonly List<Entry> scores = new List<Entry>();
		public static int achievementsShown, leaderboardsShown;

		public static ILocalUser localUser { get { return user; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Entry e = achievements.FirstOrDefault(a => a.id == achievementID);
			if (e == null)
				achievements.Add(e = new Entry { id = achievementID });
			e.percentCompleted = Math.Max(e.percentCompleted, progress);
			callback?.Invoke(user.authenticated);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(achievements.ToArray()); }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores.RemoveAll(s => s.leaderboardID == board && s.userID == user.id);
			scores.Add(new Entry { userID = user.id, value = score, leaderboardID = board });
			callback?.Invoke(user.authenticated);
		}

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { callback?.Invoke(scores.Where(s => s.leaderboardID == leaderboardID).ToArray()); }

		/// <summary>
		/// Opens no UI; both Show calls only count themselves, where Unity hands them to the active
		/// platform.
		/// </summary>
		public static void ShowAchievementsUI() { achievementsShown++; }

		public static void ShowLeaderboardUI() { leaderboardsShown++; }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool activated;

		/// <summary>
		/// Only sets the flag; the real Activate makes Play Games the active Social platform.
		/// </summary>
		public static void Activate() { activated = true; }
	}
}
