using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;
using Type = Game.GameAction.Type;

namespace Tests
{
	public class TaskTests
	{
		[Fact]
		public void WearingTheTaskDressesUnblursItsPictureAndPaysOnce() { Fresh.Twice(Tasks, TaskRestored); }

		static void Tasks()
		{
			Play.Start(10);
			Play.Record();
			Tasker tasker = Tasker.Instance();
			Assert.Equal(1, tasker.GetCurrentTaskNum());
			Play.Wear("glasses");
			Assert.Equal(1, Play.Count(Type.taskLaunched));
			Assert.Equal(26, tasker.GetCurrentTask().pixelization);
			Assert.Equal(26, PlayerPrefs.GetInt("pixel"));
			Assert.Equal(1, PlayerPrefs.GetInt("task1launched"));
			Play.Wear("scarf");
			Assert.True(Popup.Instance().IsShowing());
			Play.TakeReward(true);
			Assert.Equal(110, CMoney.GetMoney());
			Assert.Equal(1, Play.Count(Type.taskFinished));
			Assert.Equal(2, tasker.GetCurrentTaskNum());
			Assert.Equal(1, PlayerPrefs.GetInt("numTask"));
			// The lock of the next food shows how many tasks open it.
			Assert.False(UI.Instance().lock1.gameObject.activeSelf);
			Host.Tap(UI.Instance().lock2.gameObject);
			Assert.Equal("x1", Host.Find<HelperBG>().lblBacksToOpen.text);
			Host.Click("btnYesCenter");
			Runtime.Run(1);
			Assert.False(Popup.Instance().IsShowing());
			// Worn again, a finished task pays nothing more.
			Duck.Instance().Undress(Duck.Instance().GetDress(Slot.Type.glasses));
			Play.Wear("glasses");
			Assert.Equal(110, CMoney.GetMoney());
			// Each task that the food helper names opens the next food; the last task ends them
			// all (the hat worn alone: with glasses and scarf on, a hat is a secret's).
			Duck.Instance().Undress(Duck.Instance().GetDress(Slot.Type.glasses));
			Duck.Instance().Undress(Duck.Instance().GetDress(Slot.Type.neck));
			Play.Wear("hat");
			Play.Wear("cape");
			Play.TakeReward(true);
			Play.Wear("lamar");
			Play.TakeReward(true);
			Assert.Equal(1, Play.Count(Type.allTasksFinished));
			Assert.Equal(6, GameController.Instance().avaliableFoods);
			Runtime.Quit();
			Play.NoExceptions();
		}

		[Fact]
		public void ATaskDressWornOrTakenOffWhileTheLastIsStillCountedIsCountedOnce() { Fresh.Run(QuickDresses); }

		static void QuickDresses()
		{
			Play.Start(10);
			// Taken off while its count still waits, the scarf no longer counts.
			Duck.Instance().DressUp(Scenes.Game.Dresses["scarf"], true);
			Runtime.Run(0.3f);
			Duck.Instance().Undress(Duck.Instance().GetDress(Slot.Type.neck));
			Runtime.Run(10);
			Assert.Equal(51, Tasker.Instance().GetCurrentTask().pixelization);
			Play.Record();
			Duck.Instance().DressUp(Scenes.Game.Dresses["glasses"], true);
			Runtime.Run(0.3f);
			Play.Wear("scarf");
			Assert.True(Popup.Instance().IsShowing());
			Assert.Equal(1, Play.Count(Type.taskLaunched));
			Play.TakeReward(true);
			Assert.Equal(1, Play.Count(Type.taskFinished));
			Assert.Equal(110, CMoney.GetMoney());
			Play.NoExceptions();
		}

		static void TaskRestored()
		{
			Play.Start();
			Assert.Equal(3, Tasker.Instance().GetCurrentTaskNum());
			Assert.True(Tasker.Instance().tasks[2].opened);
			Play.NoExceptions();
		}

		[Fact]
		public void ThePagesLeafForwardAndBackAndTheShownPageIsSaved() { Fresh.Twice(Pages, PageRestored); }

		static void Pages()
		{
			Play.Start();
			Play.Record();
			Tasker tasker = Tasker.Instance();
			Host.Click("btnTaskLeft");
			Runtime.Run(1);
			Assert.Equal(0, PlayerPrefs.GetInt("page"));
			Assert.Equal("1/3", tasker.lblBackNum.text);
			Assert.Equal(-40, tasker.btnLeft.anchoredPosition.x, 1);
			Host.Click("btnTaskRight");
			Runtime.Run(1);
			Assert.Equal("2/3", tasker.lblBackNum.text);
			Assert.Equal(38, tasker.btnLeft.anchoredPosition.x, 1);
			tasker.OpenP(0);
			Runtime.Run(1);
			Assert.Equal(0, PlayerPrefs.GetInt("page"));
			Runtime.Quit();
			Play.NoExceptions();
		}

		static void PageRestored()
		{
			Play.Start();
			Assert.Equal("1/3", Tasker.Instance().lblBackNum.text);
			Play.NoExceptions();
		}

		[Fact]
		public void TheHorsePrintsAPredictedDressForATicketItsCoinsPay() { Fresh.Run(Prophecy); }

		// Past the first task, whose fish intro greys the horse.
		static void Prophecy()
		{
			PlayerPrefs.SetInt("numTask", 1);
			Play.Start(15);
			Play.Record();
			Horse horse = Horse.Instance();
			Host.Click("btnHorse");
			Assert.Equal("0", horse.price.text);
			Host.Drag(horse.ticket1.gameObject, horse.transform.position);
			// It can't be closed while it prints, and closes itself when done.
			Host.Click("btnCloseHorse");
			Assert.True(horse.panel.activeSelf);
			Runtime.Run(4);
			Assert.False(horse.panel.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("HorseNumUses"));
			Assert.Equal(1, PlayerPrefs.GetInt("PredictedDresses"));
			Dress predicted = FoodCombinations.Instance().GetDress(new Triplet(PlayerPrefs.GetString("PredictedDress0")));
			Assert.Contains(predicted, Tasker.Instance().GetCurrentTask().dresses);
			// The second ticket costs 10.
			Host.Click("btnHorse");
			Assert.Equal("10", horse.price.text);
			Host.Click("btnCloseHorse");
			Assert.False(horse.panel.activeSelf);
			Host.Click("btnHorse");
			Host.Drag(horse.ticket1.gameObject, horse.transform.position);
			Runtime.Run(4);
			Assert.Equal(5, CMoney.GetMoney());
			Assert.Equal(2, PlayerPrefs.GetInt("PredictedDresses"));
			// A finished task clears the hints.
			Game.GameAction.TriggerAction(Type.taskFinished, "task1");
			Assert.Equal(0, PlayerPrefs.GetInt("PredictedDresses"));
			Play.NoExceptions();
		}

		[Fact]
		public void TheProphetPrintsATaskDressBehindAVideo() { Fresh.Run(Prophet); }

		static void Prophet()
		{
			Play.Start();
			Host.Click("btnProphet");
			HorseProphet prophet = Host.Find<HorseProphet>();
			Assert.Contains(Tasker.Instance().GetCurrentTask().dresses, d => d.GetComponent<SpriteRenderer>().sprite == prophet.dressImage.sprite);
			Assert.Same(prophet.colorlessMaterial, prophet.dressImage.material);
			Host.Drag(prophet.ticket1, prophet.transform.position);
			Assert.False(prophet.ticket1.activeSelf);
			Assert.True(prophet.lamp1.activeSelf);
			Host.Click("btnProphetVideo");
			Runtime.Run(1.5f);
			Assert.Same(prophet.coloredMaterial, prophet.dressImage.material);
			// The second ticket reprints; once that ends, the machine takes tickets again.
			Host.Drag(prophet.ticket2, prophet.transform.position);
			Assert.True(prophet.lamp2.activeSelf);
			Host.Click("btnProphetVideo");
			Runtime.Run(1.5f);
			Host.Click("btnCloseProphet");
			Assert.False(prophet.gameObject.activeSelf);
			Host.Click("btnProphet");
			Host.Drag(prophet.ticket1, prophet.transform.position);
			Assert.True(prophet.lamp1.activeSelf);
			Play.NoExceptions();
		}

		[Fact]
		public void ATicketIsRefusedWithoutTheCoins() { Fresh.Run(NoCoins); }

		static void NoCoins()
		{
			PlayerPrefs.SetInt("numTask", 1);
			PlayerPrefs.SetInt("HorseNumUses", 1);
			Play.Start(5);
			Horse horse = Horse.Instance();
			Host.Click("btnHorse");
			Host.Drag(horse.ticket1.gameObject, horse.transform.position);
			Runtime.Run(4);
			Assert.Equal(1, PlayerPrefs.GetInt("HorseNumUses"));
			Assert.Equal(5, CMoney.GetMoney());
			Assert.Equal(0, PlayerPrefs.GetInt("PredictedDresses"));
			Play.NoExceptions();
		}

		[Fact]
		public void TheHintsShowTheTaskOutfitAndTheFishIntro() { Fresh.Run(Hints); }

		static void Hints()
		{
			Play.Start();
			Play.Record();
			// While the first task is the fish's, its horse is greyed: a press does not reach it.
			Host.Click("btnHorse");
			Assert.Equal("", Horse.Instance().price.text);
			// The fish introduces the launched task, until the duck is touched.
			Duck.Instance().DressUp(Scenes.Game.Dresses["glasses"], true);
			Runtime.Run(6);
			Fish fish = Host.Find<Fish>();
			Assert.True(fish.IsShowing());
			Assert.True(Host.Find<QuestTutorial>().hand.activeSelf);
			Host.Tap(Host.Find<Exuviation>().gameObject);
			Runtime.Run(4);
			Assert.False(fish.IsShowing());
			// The fish's preview: the task's outfit over the duck, then gone.
			Host.Click("btnQuestPreview");
			Assert.Contains(Object.FindObjectsOfType<Dress>(), d => d.prefab == Scenes.Game.Dresses["scarf"]);
			Runtime.Run(6);
			Assert.DoesNotContain(Object.FindObjectsOfType<Dress>(), d => d.prefab == Scenes.Game.Dresses["scarf"]);
			// The bunny hint: the task's dresses over the duck for a while (a worn hat, whose slot
			// has no default, just fades).
			Duck.Instance().DressUp(Scenes.Game.Dresses["hat"], true);
			Host.Click("btnBunnyHint");
			Runtime.Run(1);
			Assert.Contains(Object.FindObjectsOfType<Dress>(), d => d.name.EndsWith("ToShow"));
			Runtime.Run(5);
			Assert.DoesNotContain(Object.FindObjectsOfType<Dress>(), d => d.name.EndsWith("ToShow"));
			Assert.True(Game.GameAction.Allowed(Type.showMenu));
			Play.NoExceptions();
		}
	}
}
