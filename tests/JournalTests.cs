/*
 * Checks the journal of food triplets and the two games that open a dress for good. Row finds a
 * journal row by its "i.j.z" key, and Collect feeds three foods and takes the dress, so that row
 * is opened before the journal is shown. State lives in PlayerPrefs under the triplet's key with
 * "Forever" and "LocksRemain" suffixes; bodies that seed those keys, or unlock flags, do so before
 * Play.Start so the game reads them at start.
 */
using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;
using Type = Game.GameAction.Type;

namespace Tests
{
	public class JournalTests
	{
		static JournalCombination Row(int i, int j, int z)
		{
			// First throws if no row has the key, so a missing row fails the test there.
			return Object.FindObjectsOfType<JournalCombination>().First(r => r.Key() == i + "." + j + "." + z);
		}

		static void Collect(int i, int j, int z)
		{
			Play.Feed(i);
			Play.Feed(j);
			Play.Feed(z);
			Host.Tap(GameController.Instance().newDressButton.gameObject);
		}

		[Fact]
		public void TheJournalListsEveryTripletAndCountsTheOpenedOnes() { Fresh.Run(Listing); }

		static void Listing()
		{
			Play.Start();
			Play.Record();
			Collect(0, 1, 2);
			// Opening the collected triplet a second time does not change the count: it still
			// reads 1/27.
			Journal.Instance().OpenCombination(new Triplet(0, 1, 2));
			Host.Click("btnJournal");
			Runtime.Run(2);
			Assert.Equal(1, Play.Count(Type.openJournal));
			Assert.True(Journal.Instance().IsJournalShowed());
			// 27 rows is 3 × 3 × 3, one per ordered triplet of food indices 0 to 2; NewFood's 64
			// after a further food is 4 × 4 × 4.
			Assert.Equal(27, Object.FindObjectsOfType<JournalCombination>().Length);
			Assert.Equal("1/27", Journal.Instance().lblOpenedCombinations.text);
			// An opened row that is not opened for good still shows its lock icon; in Reopened the
			// Forever key hides it.
			Assert.True(Row(0, 1, 2).lockIcon.gameObject.activeSelf);
			Host.Click("btnCloseJournal");
			Runtime.Run(2);
			Assert.Equal(1, Play.Count(Type.closeJournal));
			Assert.Equal(1, Play.Count(Type.journalClosed));
			Assert.False(Journal.Instance().gameObject.activeSelf);
			// A large banner at most once per 180 s of opening.
			Runtime.Run(181);
			Journal.Instance().Show();
			Journal.Instance().Show();
			// After 181 s the first of two Show calls shows one large banner; two more Show calls
			// with no wait add none.
			Assert.Equal(1, AdsController.Instance().largeBanners);
			Journal.Instance().Show();
			Journal.Instance().Show();
			Assert.Equal(1, AdsController.Instance().largeBanners);
			Play.NoExceptions();
		}

		[Fact]
		public void RowsOpenedForGoodReopenUnderTheirOwnKey() { Fresh.Twice(OpenForGood, Reopened); }

		static void OpenForGood()
		{
			// Seeded before Play.Start; Runtime.Quit then lets the second run, on the same save,
			// find these keys.
			PlayerPrefs.SetInt("1.2.0", 1);
			PlayerPrefs.SetInt("1.2.0Forever", 1);
			Play.Start();
			Runtime.Quit();
		}

		static void Reopened()
		{
			Play.Start();
			// A triplet that was never touched has no Forever flag.
			Assert.Equal(0, PlayerPrefs.GetInt("0.0.0Forever"));
			Host.Click("btnJournal");
			Assert.False(Row(1, 2, 0).lockIcon.gameObject.activeSelf);
			Row(1, 2, 0).Pressed();
			Runtime.Run(1);
			Assert.True(Pig.Instance().btnWearOn.activeSelf);
			Play.NoExceptions();
		}

		[Fact]
		public void ANewFoodRebuildsTheRowsWithTheirOwnOpenedState() { Fresh.Run(NewFood); }

		// 1.2.0 is opened for good; the next food moves it from index 15, where 0.3.3 comes.
		static void NewFood()
		{
			PlayerPrefs.SetInt("1.2.0", 1);
			PlayerPrefs.SetInt("1.2.0Forever", 1);
			Play.Start();
			Play.Wear("glasses");
			Play.Wear("scarf");
			Play.TakeReward(true);
			Host.Click("btnJournal");
			Runtime.Run(2);
			Assert.Equal(64, Object.FindObjectsOfType<JournalCombination>().Length);
			Row(0, 3, 3).Pressed();
			// 0.3.3 now sits at index 15, where 1.2.0 was, and keeps its own closed state, so
			// pressing it shows no pig.
			Assert.False(Pig.Instance().IsShowing());
			Row(1, 2, 0).Pressed();
			Runtime.Run(1);
			Assert.True(Pig.Instance().btnWearOn.activeSelf);
			Play.NoExceptions();
		}

		[Fact]
		public void TheCupGameOpensTheLocksAndThenTheDressForGood() { Fresh.Run(Cups); }

		static void Cups()
		{
			Play.Start(20);
			Collect(0, 1, 2);
			Host.Click("btnJournal");
			Runtime.Run(2);
			Pig pig = Pig.Instance();
			// One entry fixes the cup game's outcome for the test: 100 here wins, while the 0 in
			// CupRules misses.
			pig.tableOne = new System.Collections.Generic.List<float> { 100 };
			Host.Tap(Row(0, 1, 2).gameObject);
			Assert.True(pig.IsShowing());
			// Foods 0, 1 and 2 cost 1 + 2 + 3, under 25: one lock.
			Assert.True(pig.lock1.gameObject.activeSelf);
			Assert.False(pig.lock2.gameObject.activeSelf);
			Host.Tap(pig.sb.gameObject);
			Runtime.Run(4);
			Assert.All(pig.cups, c => Assert.True(c.gameObject.activeSelf));
			Host.Tap(pig.cups[1].gameObject);
			Runtime.Run(5);
			Assert.Equal(0, PlayerPrefs.GetInt("0.1.2LocksRemain"));
			// The win leaves no locks remaining and marks the triplet opened for good.
			Assert.Equal(1, PlayerPrefs.GetInt("0.1.2Forever"));
			Assert.True(pig.btnWearOn.activeSelf);
			Host.Click("btnWearOn");
			Assert.True(Duck.Instance().IsDressed(Scenes.Game.Dresses["fez"]));
			Runtime.Run(1);
			Assert.False(pig.IsShowing());
			Play.NoExceptions();
		}

		[Fact]
		public void LocksFollowThePricesAndAMissPaysThree() { Fresh.Run(CupRules); }

		static void CupRules()
		{
			// Unlock flags and two opened triplets seeded before start, so rows 5.5.5 and 3.4.5
			// exist and can be pressed.
			PlayerPrefs.SetInt("flyLock", 1);
			PlayerPrefs.SetInt("dragon", 1);
			PlayerPrefs.SetInt("ant", 1);
			PlayerPrefs.SetInt("5.5.5", 1);
			PlayerPrefs.SetInt("3.4.5", 1);
			Play.Start(20);
			Host.Click("btnJournal");
			Runtime.Run(2);
			Pig pig = Pig.Instance();
			// 20 + 20 + 20: three locks; 5 + 8 + 20: two.
			Row(5, 5, 5).Pressed();
			Assert.True(pig.lock3.gameObject.activeSelf);
			pig.Close();
			Row(3, 4, 5).Pressed();
			Assert.True(pig.lock2.gameObject.activeSelf);
			Assert.False(pig.lock3.gameObject.activeSelf);
			pig.tableOne = new System.Collections.Generic.List<float> { 0 };
			Host.Tap(pig.sb.gameObject);
			Runtime.Run(4);
			Host.Tap(pig.cups[0].gameObject);
			// A miss pays 3: 20 → 23.
			Assert.Equal(23, CMoney.GetMoney());
			Runtime.Run(2);
			// Back asleep, locks as they were.
			Assert.False(pig.cups[0].gameObject.activeSelf);
			// The -1 default comes back, so the miss wrote no LocksRemain key.
			Assert.Equal(-1, PlayerPrefs.GetInt("3.4.5LocksRemain", -1));
			Play.NoExceptions();
		}

		[Fact]
		public void TheThimbleWindowOpensADressForGoodAfterAVideo() { Fresh.Run(Thimble); }

		static void Thimble()
		{
			Play.Start();
			Collect(0, 1, 2);
			Host.Click("btnJournal");
			Runtime.Run(2);
			// Built hidden, as its Close leaves it; its caller shows it with a row.
			OpenDressForever window = Runtime.Objects.First(o => o.name == "OpenDressForever").GetComponent<OpenDressForever>();
			Assert.False(window.gameObject.activeSelf);
			window.tableOne = new System.Collections.Generic.List<float> { 100 };
			// With tableOne fixed to 100, Show with the collected row and a click on "thimble2"
			// open 0.1.2 for good within 8 s and count one try.
			window.Show(Row(0, 1, 2));
			Runtime.Run(1);
			Host.Click("btnTry");
			Assert.True(window.thimbles[0].activeSelf);
			Host.Click("thimble2");
			Runtime.Run(8);
			Assert.Equal(1, PlayerPrefs.GetInt("0.1.2Forever"));
			Assert.Equal(1, PlayerPrefs.GetInt("thimbleTryNum"));
			Host.Click("btnCloseThimbles");
			Assert.False(window.gameObject.activeSelf);
			Play.NoExceptions();
		}
	}
}
