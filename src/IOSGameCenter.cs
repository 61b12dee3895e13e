/*
 * Wraps the Social API for a duck-count leaderboard and achievements as a singleton that survives
 * scene loads. Init starts CheckAchievements, an endless coroutine that waits for an authenticated
 * user and then reports achievement IDs queued in PlayerPrefs by OpenAchivement. ShowAchivements
 * and ShowLeaderboard log in first when needed, and LogIn can merge the leaderboard score into the
 * local TotalDucks count, gated by the ScoresSynced key. The queue is stored as UnstoredAch0 to
 * UnstoredAch(n-1), with n under UnstoredAchivements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class IOSGameCenter : MonoSingleton<IOSGameCenter>
{

    protected override void Init()
    {
        // base.Init sets the shared inited flag, which keeps MonoSingleton from calling Init a
        // second time.
        base.Init();

        StartCoroutine(CheckAchievements());

        // Keeps the object across scene loads, so the coroutine started above keeps running.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Authenticates and passes the result to callback, which may be null. Only when ScoresSynced
    /// is 1 and login succeeded does it first load the leaderboard scores and add the local user's
    /// score to TotalDucks; for example TotalDucks 5 plus a stored score of 12 gives 17.
    /// </summary>
    void LogIn(Action<bool> callback)
    {
        try
        {
            Social.localUser.Authenticate((bool b) =>
            {
                if (PlayerPrefs.GetInt("ScoresSynced", 0) == 1 && b)
                {
                    Social.LoadScores("LEADERBOARD_ID_PLACEHOLDER", (IScore[] scores) =>
                    {
                        if (scores.Length > 0)
                        {
                            foreach (IScore score in scores)
                            {
                                if (score.userID.Equals(Social.localUser.id))
                                {
                                    int totalDucks = PlayerPrefs.GetInt("TotalDucks", 0);
                                    totalDucks += (int)score.value;
                                    PlayerPrefs.SetInt("TotalDucks", totalDucks);
                                }
                            }
                        }
                        // Set to 2 even when no matching score came back, so later logins skip the
                        // merge; the callback fires only after the scores have loaded.
                        PlayerPrefs.SetInt("ScoresSynced", 2);
                        if (callback != null)
                            callback.Invoke(b);
                    });
                }
                else
                {
                    if (callback != null)
                        callback.Invoke(b);
                }
            });
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Opens the achievements UI, logging in first if needed; a failed login shows nothing, and
    /// exceptions from the UI call are caught.
    /// </summary>
    public void ShowAchivements()
    {
        if (!Social.localUser.authenticated)
        {
            LogIn((b) => {
                if (b)
                {
                    try
                    {
                        Social.ShowAchievementsUI();
                    }
                    catch (Exception e)
                    {

                    }
                }
            });
        }
        else
        {
            try
            {
                Social.ShowAchievementsUI();
            }
            catch (Exception e)
            {

            }
        }
    }

    /// <summary>
    /// Reports TotalDucks and opens the leaderboard UI from the report callback whatever its
    /// success flag; with TotalDucks at 0 or below nothing is reported and no UI opens.
    /// </summary>
    public void ShowLeaderboard()
    {
        if (!Social.localUser.authenticated)
        {
            LogIn((b) => {
                if (b)
                {
                    int ducks = PlayerPrefs.GetInt("TotalDucks", 0);
                    if (ducks > 0)
                    {
                        Social.ReportScore(ducks, "LEADERBOARD_ID_PLACEHOLDER", (success) =>
                        {
                            Social.ShowLeaderboardUI();
                        });
                    }
                }
            });
        }
        else
        {
            int ducks = PlayerPrefs.GetInt("TotalDucks", 0);
            if (ducks > 0)
            {
                Social.ReportScore(ducks, "LEADERBOARD_ID_PLACEHOLDER", (success) =>
                {
                    Social.ShowLeaderboardUI();
                });
            }
        }
    }

    /// <summary>
    /// Reports TotalDucks when positive, yields frames until the report callback clears waiting,
    /// then pauses 0.2 seconds.
    /// </summary>
    IEnumerator ReportDucks()
    {
        int ducks = PlayerPrefs.GetInt("TotalDucks", 0);

        if (ducks > 0)
        {
            bool waiting = true;
            Social.ReportScore(ducks, "LEADERBOARD_ID_PLACEHOLDER", (bool success) =>
            {
                waiting = false;
            });
            while (waiting)
            {
                yield return null;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }


    /// <summary>
    /// Appends to the queue at index n and bumps the count: with 2 queued it writes UnstoredAch2
    /// and stores 3. Reporting happens later in CheckAchievements.
    /// </summary>
    public void OpenAchivement(string achId, Action onAchivementOpened)
    {
        int n = PlayerPrefs.GetInt("UnstoredAchivements", 0);
        PlayerPrefs.SetString("UnstoredAch" + n, achId);
        n++;
        PlayerPrefs.SetInt("UnstoredAchivements", n);
    }

    IEnumerator CheckAchievements()
    {
        while (true)
        {
            // Yielding first keeps the loop from spinning forever within one frame when the queue
            // is empty and continue runs.
            yield return null;

            while (!Social.localUser.authenticated)
            {
                yield return null;
            }

            int n = PlayerPrefs.GetInt("UnstoredAchivements", 0);
            List<string> achievements = new List<string>();

            for (int i = 0; i < n; i++)
            {
                string ach = PlayerPrefs.GetString("UnstoredAch" + i, string.Empty);
                achievements.Add(ach);
            }

            if (achievements.Count <= 0)
                continue;


            bool waiting = true;
            List<string> completed = new List<string>();
            // Removes every copy of each already completed ID from the pending list and records it
            // in completed; the loop below waits for this callback to clear waiting.
            Social.LoadAchievements((list) =>
            {
                for (int i = 0; i < list.Length; i++)
                {
                    if (list[i].completed)
                    {
                        while (achievements.Contains(list[i].id))
                        {
                            achievements.Remove(list[i].id);
                        }
                        completed.Add(list[i].id);
                    }
                }
                waiting = false;
            });
            while (waiting)
            {
                yield return null;
            }


            // Re-read because OpenAchivement may have queued more IDs while the load was pending;
            // those are added unless already pending or completed.
            n = PlayerPrefs.GetInt("UnstoredAchivements", 0);

            for (int i = 0; i < n; i++)
            {
                string ach = PlayerPrefs.GetString("UnstoredAch" + i, string.Empty);
                if (!achievements.Contains(ach) && !completed.Contains(ach))
                {
                    achievements.Add(ach);
                }
            }

            // The queue is rewritten from index 0 with only pending IDs: 4 queued with 1 completed
            // leaves UnstoredAch0 to UnstoredAch2 and a count of 3, and older keys past the count
            // are ignored.
            for (int i = 0; i < achievements.Count; i++)
            {
                string ach = achievements[i];
                PlayerPrefs.SetString("UnstoredAch" + i, ach);
            }

            PlayerPrefs.SetInt("UnstoredAchivements", achievements.Count);


            // Reports each pending ID at 100 from last to first, one at a time with a 2 second
            // pause; the queue is not trimmed on success, so IDs stay stored until a later pass
            // loads them as completed.
            for (int i = achievements.Count - 1; i >= 0; i--)
            {
                string achId = achievements[i];
                waiting = true;
                Social.ReportProgress(achId, 100, (success) => 
                {
                    waiting = false;
                });
                while (waiting)
                {
                    yield return null;
                }
                yield return new WaitForSeconds(2f);
            }
        }
    }
}
