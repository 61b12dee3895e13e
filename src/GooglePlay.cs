/*
 * Handles Google Play Games sign-in, leaderboard and achievement reporting from a singleton that
 * persists across scenes. Init activates the Play Games platform and starts a coroutine that runs
 * for the object's lifetime. Once the local user is authenticated, that coroutine uploads
 * achievement IDs queued in PlayerPrefs. OpenAchivement only adds to that queue (a
 * "UnstoredAchivements" count plus "UnstoredAch{i}" entries), so achievements earned while signed
 * out are reported later. The leaderboard methods sign in first if needed, then report the stored
 * "TotalDucks" value before opening the UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GooglePlay : MonoSingleton<GooglePlay> {
	static Action<bool> OnLogIn;
	static Action<bool> OnLogOut;
	static Action<bool> OnShowAchivements;
	static Action<bool> OnShowLeaderboard;

	/// <summary>
	/// Activate makes PlayGamesPlatform the active Social platform, so it must run before any
	/// Social call here, including the coroutine started next.
	/// </summary>
	protected override void Init () {
		base.Init ();

		PlayGamesPlatform.Activate ();
		StartCoroutine (CheckAchievements ());

		// Keeps this object, and with it the CheckAchievements coroutine, alive when scenes
		// change.
		DontDestroyOnLoad (this);
	}

	/// <summary>
	/// Authenticates and passes the result to callback. The score merge runs only when sign-in
	/// succeeds and "ScoresSynced" is 1. In every other case the callback fires at once with the
	/// sign-in result.
	/// </summary>
	void LogIn(Action<bool> callback) {
		try {
			Social.localUser.Authenticate ((bool b) => {
				// The local player's leaderboard score is added to the stored total: 40 stored
				// ducks and a leaderboard entry of 120 give 160.
				if (PlayerPrefs.GetInt ("ScoresSynced", 0) == 1 && b) {
					Social.LoadScores("YOUR_LEADERBOARD_ID", (IScore[] scores) => {
						if (scores.Length > 0) {
							foreach (IScore score in scores) {
								if (score.userID.Equals(Social.localUser.id)) {
									int ducks = PlayerPrefs.GetInt ("TotalDucks", 0);
									ducks += (int)score.value;
									PlayerPrefs.SetInt ("TotalDucks", ducks);
								}
							}
						}

						// Set to 2 even when no scores come back, so the merge branch is not
						// entered on later logins.
						PlayerPrefs.SetInt ("ScoresSynced", 2);

						// Fires only after the scores have loaded, so the caller sees the merged
						// TotalDucks.
						if (callback != null)
							callback(b);
					});
				} else {
					if (callback != null)
						callback (b);
				}
			});
		}
		catch (Exception e) {

		}
	}

	/// <summary>
	/// If the user is not authenticated, it signs in first and opens the achievements UI only when
	/// sign-in succeeds.
	/// </summary>
	public void ShowAchivements() {
		if (!Social.localUser.authenticated) {
			LogIn ((bool b) => {
				if (b) {
					try {
						Social.ShowAchievementsUI ();
					}
					catch (Exception e) {

					}
				}
			});
		}
		else {
			try {
				Social.ShowAchievementsUI ();
			}
			catch (Exception e) {

			}
		}
	}

	/// <summary>
	/// Reports TotalDucks and opens the leaderboard from the report callback, whatever its success
	/// flag. With zero ducks, nothing is reported and no UI opens.
	/// </summary>
	public void ShowLeaderboard() {
		if (!Social.localUser.authenticated) {
			LogIn ((bool b) => {
				if (b) {
					int ducks = PlayerPrefs.GetInt ("TotalDucks", 0);
					if (ducks > 0) {
						Social.ReportScore (ducks, "YOUR_LEADERBOARD_ID", (bool success) => {
							Social.ShowLeaderboardUI ();
						});
					}
				}
			});
		}
		else {
			int ducks = PlayerPrefs.GetInt ("TotalDucks", 0);
			if (ducks > 0) {
				Social.ReportScore (ducks, "YOUR_LEADERBOARD_ID", (bool success) => {
					Social.ShowLeaderboardUI ();
				});
			}
		}
	}

	/// <summary>
	/// Coroutine that reports TotalDucks, yields until the report callback clears waiting, then
	/// pauses 0.2 seconds.
	/// </summary>
	IEnumerator ReportDucks() {
		int ducks = PlayerPrefs.GetInt ("TotalDucks", 0);

		if (ducks > 0) {
			bool waiting = true;

			Social.ReportScore (ducks, "YOUR_LEADERBOARD_ID", (bool success) => {
				if (success) {
				}
				
				waiting = false;
			});

			while (waiting)
				yield return null;

			yield return new WaitForSeconds (0.2f);
		}
	}

	/// <summary>
	/// Appends achId to the PlayerPrefs queue. With a count of 2 it writes "UnstoredAch2" and
	/// stores 3. Duplicates are allowed, because CheckAchievements collapses them.
	/// </summary>
	public void OpenAchivement(string achId, System.Action onAchivementOpened) {
		int unstored = PlayerPrefs.GetInt ("UnstoredAchivements", 0);
		PlayerPrefs.SetString ("UnstoredAch" + unstored, achId);
		unstored++;
		PlayerPrefs.SetInt ("UnstoredAchivements", unstored);
	}
	
	IEnumerator CheckAchievements() {
		while (true) {
			// Yielding at the top of every pass means an empty queue never makes the loop spin
			// within a single frame.
			yield return null;

			while (!Social.localUser.authenticated)
				yield return null;

			int allUnstored = PlayerPrefs.GetInt ("UnstoredAchivements", 0);
			List<string> achievements = new List<string> ();

			for (int i = 0; i < allUnstored; i++) {
				string achId = PlayerPrefs.GetString ("UnstoredAch" + i, string.Empty);
				achievements.Add (achId);
			}

			if (achievements.Count <= 0)
				continue;

			bool waiting = true;
			List<string> completed = new List<string> ();

			// Completed achievements are dropped from the pending list. The inner while removes
			// every duplicate of that ID, and completed records it for the merge below.
			Social.LoadAchievements (list => {
				for (int i = 0; i < list.Length; i++) {
					if (!list[i].completed)
						continue;

					while (achievements.Contains(list[i].id))
						achievements.Remove(list[i].id);

					completed.Add(list[i].id);
				}

				waiting = false;
			});

			while (waiting)
				yield return null;

			// The count is read again because OpenAchivement may have queued more IDs while
			// LoadAchievements was pending. New IDs are kept unless they are already pending or
			// already completed.
			allUnstored = PlayerPrefs.GetInt ("UnstoredAchivements", 0);

			for (int i = 0; i < allUnstored; i++) {
				string achId = PlayerPrefs.GetString ("UnstoredAch" + i, string.Empty);

				if (achievements.Contains (achId))
					continue;
				
				if (completed.Contains (achId))
					continue;

				achievements.Add (achId);
			}

			// Writes the deduplicated list back over the first slots. Keys past the new count are
			// left in place, but reads are always bounded by the stored count.
			for (int i = 0; i < achievements.Count; i++) {
				string achId = achievements[i];

				PlayerPrefs.SetString ("UnstoredAch" + i, achId);
			}

			PlayerPrefs.SetInt ("UnstoredAchivements", achievements.Count);

			// Each pending ID is reported in reverse order, one at a time, with 2 seconds between
			// reports. An ID stays queued until a later pass sees it marked completed.
			for (int i = achievements.Count - 1; i >= 0; i--) {
				string achId = achievements [i];

				waiting = true;
			
				Social.ReportProgress (achId, 100, (bool success) => {
					waiting = false;
				});

				while (waiting)
					yield return null;

				yield return new WaitForSeconds (2f);
			}
		}
	}

}
