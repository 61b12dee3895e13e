using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;
using Type = Game.GameAction.Type;

namespace Tests
{
	public class ServiceTests
	{
		/// <summary>
		/// Reads the pending achievement queue from PlayerPrefs: a count under
		/// "UnstoredAchivements", then one id per index under "UnstoredAch" plus the index. With no
		/// count stored, GetInt gives 0 and the array is empty.
		/// </summary>
		static string[] Queued()
		{
			return Enumerable.Range(0, PlayerPrefs.GetInt("UnstoredAchivements")).Select(i => PlayerPrefs.GetString("UnstoredAch" + i)).ToArray();
		}

		[Fact]
		public void AchievementsAreQueuedAndReportedOnceSignedIn() { Fresh.Run(Achievements); }

		static void Achievements()
		{
			// A feed, a pump and a boom count one worm and one duck, and queue their two
			// achievement ids in that order.
			Play.Start();
			Play.Feed(0);
			Play.Pump();
			Play.Boom();
			Assert.Equal(1, PlayerPrefs.GetInt("TotalWorms"));
			Assert.Equal(1, PlayerPrefs.GetInt("TotalDucks"));
			Assert.Equal(new[] { "ach_worm1", "ach_duck1" }, Queued());
			// Three seconds pass without sign-in, so the queue alone must not sign the user in.
			Runtime.Run(3);
			Assert.False(Social.localUser.authenticated);
			// Clicking the achievements button signs in and shows the achievement UI once.
			Host.Click("btnAchievements");
			Assert.True(Social.localUser.authenticated);
			Assert.Equal(1, Social.achievementsShown);
			Runtime.Run(6);
			string[] completed = null;
			// LoadAchievements reports ids in its own order, so they are sorted before the
			// comparison.
			Social.LoadAchievements(list => completed = list.Where(a => a.completed).Select(a => a.id).ToArray());
			Assert.Equal(new[] { "ach_duck1", "ach_worm1" }, completed.OrderBy(s => s));
			// Completed ones leave the queue on the next pass.
			Runtime.Run(3);
			Assert.Empty(Queued());
			// The leaderboard UI is shown once, and the single stored score is 1.
			Host.Click("btnLeaderboard");
			Assert.Equal(1, Social.leaderboardsShown);
			long best = 0;
			Social.LoadScores("YOUR_LEADERBOARD_ID", scores => best = scores.Single().value);
			Assert.Equal(1, best);
			// Game Center's twin queues the same way.
			IOSGameCenter.Instance().OpenAchivement("ach_gc", null);
			Assert.Contains("ach_gc", Queued());
			Play.NoExceptions();
		}

		[Fact]
		public void GameActionsBecomeAnalyticsEvents() { Fresh.Twice(FirstLaunch, Analytics); }

		static string[] Events()
		{
			// Distinct keeps each event name once, in the order it first appeared, and the
			// FirstLaunch equality depends on that order.
			return UnityEngine.Analytics.Analytics.events.Select(e => e.Key).Distinct().ToArray();
		}

		// Left during the tutorial of the first launch.
		static void FirstLaunch()
		{
			Host.StartToGame();
			// Quitting fires LeaveGame, which must come after the four launch events.
			Runtime.Quit();
			Assert.Equal(new[] { "FirstLaunch", "Scene2Loaded", "GameLoaded", "TutorialStarted", "LeaveGame" }, Events());
			// The analytics user id is the device's unique identifier.
			Assert.Equal(SystemInfo.deviceUniqueIdentifier, UnityEngine.Analytics.Analytics.userId);
		}

		static void Analytics()
		{
			Play.Start();
			// Foods 0, 1 and 2 are fed before the new dress appears, and DressOpened's Dress
			// parameter is later checked as "0.1.2", the same indices in feeding order.
			Play.Feed(0);
			Play.Feed(1);
			Play.Feed(2);
			Host.Tap(GameController.Instance().newDressButton.gameObject);
			// Marks the next store purchase as paid, so Plus100 completes and, as the first paid
			// one, fires FirstPurchase.
			UnityEngine.Purchasing.StoreStandIn.PayNextPurchase();
			GameController.Instance().Plus100();
			Runtime.Quit();
			Assert.Contains("DressOpened", Events());
			Assert.Contains("FirstPurchase", Events());
			Assert.Equal("0.1.2", UnityEngine.Analytics.Analytics.events.First(e => e.Key == "DressOpened").Value["Dress"]);
			Play.NoExceptions();
		}

		[Fact]
		public void ASessionThatDidNotCloseIsReportedAtTheNextStart() { Fresh.Twice(Crash, Reported); }

		static void Crash()
		{
			Play.Start();
			Play.Pump();
			Play.Boom();
			// The session ends after two seconds without Runtime.Quit, so it is left unclosed for
			// the next launch.
			Runtime.Run(2);
		}

		static void Reported()
		{
			// Recording starts before Boot so a crash detection during start-up is counted.
			Play.Record();
			Host.Boot();
			Runtime.Run(1);
			// Within one second of boot there is exactly one crashDetected action and a "Crash"
			// analytics event.
			Assert.Equal(1, Play.Count(Type.crashDetected));
			Assert.Contains(UnityEngine.Analytics.Analytics.events, e => e.Key == "Crash");
			Runtime.Run(9);
			Runtime.Quit();
		}

		[Fact]
		public void NoCrashIsReportedAfterACleanQuit() { Fresh.Twice(CleanQuit, NotReported); }

		static void CleanQuit()
		{
			Play.Start();
			// Quitting closes the session, so the start in NotReported finds nothing to report.
			Runtime.Quit();
		}

		static void NotReported()
		{
			Play.Record();
			Play.Start();
			Assert.Equal(0, Play.Count(Type.crashDetected));
		}

		[Fact]
		public void AnOldSaveIsMigrated() { Fresh.Run(Migration); }

		static void Migration()
		{
			// An old build number of 30, with 55 coins stored under "maney", sets up the save to
			// migrate.
			PlayerPrefs.SetInt("BuildNumber", 30);
			PlayerPrefs.SetInt("maney", 55);
			PlayerPrefs.SetInt("numTask", 10);
			PlayerPrefs.SetInt("mutantNum", 2);
			PlayerPrefs.SetInt("mutantNumFoot", 1);
			PlayerPrefs.SetInt("stepsTutor", 5);
			PlayerPrefs.SetString("lastDay", System.DateTime.Now.ToString());
			Host.StartToGame();
			// The 55 coins end up in CMoney and the "maney" key is gone.
			Assert.Equal(55, CMoney.GetMoney());
			Assert.False(PlayerPrefs.HasKey("maney"));
			// After start the "ant", "DuckToElephant" and "ChickenFeet" flags read 1, and the
			// foot1 slot wears chickenFoot1.
			Assert.Equal(1, PlayerPrefs.GetInt("ant"));
			Assert.Equal(1, PlayerPrefs.GetInt("DuckToElephant"));
			Assert.Equal(1, PlayerPrefs.GetInt("ChickenFeet"));
			Assert.Same(Scenes.Game.Dresses["chickenFoot1"], Duck.Instance().GetDress(Slot.Type.foot1).prefab);
			// The stored build number is rewritten to 46.
			Assert.Equal(46, PlayerPrefs.GetInt("BuildNumber"));
			// The saved task number past 10 queues its achievement.
			Assert.Single(Queued());
			Play.NoExceptions();
		}

		[Fact]
		public void AReminderIsScheduledADayAhead() { Fresh.Run(Reminder); }

		static void Reminder()
		{
			Play.Start();
			// scheduled[2], the third scheduled notification, is the reminder, and Item2 is its
			// delay in milliseconds: 24 × 60 × 60 × 1000 = 86,400,000, one day.
			System.Tuple<Notification, long> reminder = NotificationManager.scheduled[2];
			Assert.Equal(24L * 60 * 60 * 1000, reminder.Item2);
			Assert.Equal("Quack, quack!", reminder.Item1.title);
			Assert.Equal("Quack quack!", reminder.Item1.contentInfo);
		}

		[Theory]
		[InlineData("fez")]
		[InlineData("pooHat")]
		[InlineData("kingPooHat")]
		[InlineData("lamar")]
		[InlineData("mablehook")]
		[InlineData("lightsword")]
		[InlineData("scorpio")]
		[InlineData("oculus")]
		[InlineData("outeye")]
		[InlineData("pewDiePie")]
		[InlineData("rainbowtail")]
		[InlineData("dipperhat")]
		[InlineData("duckhat")]
		public void EachSecretDressesTheDuckWhenItsConditionIsMet(string secret) { Fresh.Run(Secret, secret); }

		/// <summary>
		/// Fires the same action n times with the same parameters; an n of 0 fires nothing.
		/// </summary>
		static void Times(int n, Type type, params object[] parameters)
		{
			for (int i = 0; i < n; i++)
				Game.GameAction.TriggerAction(type, parameters);
		}

		/// <summary>
		/// Each case fires the actions that meet one secret's condition. After two seconds the duck
		/// must wear the dress whose key equals the secret's name.
		/// </summary>
		static void Secret(string secret)
		{
			Play.Start();
			Dictionary<string, Dress> d = Scenes.Game.Dresses;
			switch (secret)
			{
				// For fez, food 0 is eaten six times.
				case "fez": Times(6, Type.foodEaten, 0); break;
				case "pooHat": Times(1, Type.pooEaten); break;
				case "kingPooHat": Times(5, Type.pooEaten); break;
				case "lamar": Times(3, Type.spiderFled); break;
				case "mablehook": Times(3, Type.giraffeToasted); break;
				case "lightsword": Times(9, Type.eggBroken); break;
				// Scorpio needs 333 booms and outeye needs 33 touches.
				case "scorpio": Times(333, Type.duckBoomed); break;
				case "outeye": Times(33, Type.duckTouched); break;
				case "rainbowtail": Times(1, Type.rainbowtail); break;
				case "dipperhat": Times(3, Type.itemDressed, d["forest"]); break;
				// For oculus, each of the first five foods appears once.
				case "oculus":
					foreach (Food food in Scenes.Game.Foods.Take(5))
						Times(1, Type.foodAppear, food);
					break;
				case "pewDiePie":
					foreach (string dress in new[] { "glasses", "scarf", "hat" })
						Times(1, Type.itemDressed, d[dress]);
					break;
				// For duckhat, six rounds of inflate states 9, 1, 0 make eighteen actions in all.
				case "duckhat":
					for (int i = 0; i < 6; i++)
						foreach (int state in new[] { 9, 1, 0 })
							Times(1, Type.inflateState, state);
					break;
			}
			Runtime.Run(2);
			Assert.True(Duck.Instance().IsDressed(d[secret]));
			Play.NoExceptions();
		}

		[Fact]
		public void ASecretsCounterIsResetByItsBreakingAction() { Fresh.Run(SecretReset); }

		static void SecretReset()
		{
			// The flees total four, but the boom after the first two means no three come in a row,
			// so lamar is not worn. The broken eggs total sixteen, but the collected egg splits
			// them into two runs of eight, short of nine, so lightsword is not worn either.
			Play.Start();
			Times(2, Type.spiderFled);
			Times(1, Type.duckBoomed);
			Times(2, Type.spiderFled);
			Times(8, Type.eggBroken);
			Times(1, Type.eggCollected);
			Times(8, Type.eggBroken);
			Runtime.Run(2);
			Assert.False(Duck.Instance().IsDressed(Scenes.Game.Dresses["lamar"]));
			Assert.False(Duck.Instance().IsDressed(Scenes.Game.Dresses["lightsword"]));
			Play.NoExceptions();
		}

		[Fact]
		public void TheSmallToolsDoTheirOneThing() { Fresh.Run(Tools); }

		// A scene part whose Awake asks for a singleton that wakes after it.
		class AsksFirst : MonoBehaviour { void Awake() { Corouter.Instance(); } }

		static void Tools()
		{
			// The object starts inactive, so adding the components holds back their Awake calls
			// until SetActive(true).
			GameObject early = new GameObject("early");
			early.SetActive(false);
			early.AddComponent<AsksFirst>();
			Corouter corouter = early.AddComponent<Corouter>();
			early.SetActive(true);
			Runtime.Step();
			// Unity's overloaded != is false for a destroyed component, so this checks that the
			// early lookup did not leave the Corouter destroyed.
			Assert.True(corouter != null);
			// The device model is set before Play.Start so start-up code reads it, and the -0.5 y
			// positions of the money label and current combination are checked with it in place.
			SystemInfo.deviceModel = "iPhone10,3";
			Play.Start();
			// A method's owner is found by its parameters too.
			Assert.Same(Duck.Instance(), Duck.Instance().gameObject.GetMethodOwner(typeof(Duck).GetMethod("DressUp", new[] { typeof(Dress), typeof(bool) })));
			// A pressed button grows, and shrinks back once released.
			SpriteButton button = new GameObject("animated").AddComponent<SpriteButton>();
			button.animate = true;
			Host.Tap(button.gameObject);
			// A tap is both a press and a release, so the scale is back to 1.
			Assert.Equal(1, button.transform.localScale.x);
			Assert.Equal(-0.5f, UI.Instance().money.transform.position.y, 3);
			Assert.Equal(-0.5f, CurrentCombination.Instance().transform.position.y, 3);
			Host.Click("btnStego");
			// The Stego button plays the Bang animation and a sound that has stopped by 1.1
			// seconds.
			Assert.Contains("Bang", Host.Find<Stego>().anim.history);
			Assert.True(Host.Find<Stego>().sound.isPlaying);
			Runtime.Run(1.1f);
			Assert.False(Host.Find<Stego>().sound.isPlaying);
			// Two clicks on the time-scale button give 0.1, labelled "0.1x", and then 0.55.
			Host.Click("btnTimeScale");
			Assert.Equal(0.1f, Time.timeScale, 3);
			Assert.Equal("0.1x", Host.Find<TimeScaler>().lbl.text);
			Host.Click("btnTimeScale");
			Assert.Equal(0.55f, Time.timeScale, 3);
			Assert.Equal("1024\n2048", Host.Find<QualityManager>().lblInfo.text);
			Assert.True(UnityAdsHelper.initialized);
			Play.NoExceptions();
		}
	}
}
