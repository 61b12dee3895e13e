using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;
using Type = Game.GameAction.Type;

namespace Tests
{
	public class TutorialTests
	{
		[Fact]
		public void TheNewTutorialRunsItsFifteenStepsAndThenTheGame() { Fresh.Twice(NewTutorial, NotAgain); }

		static void NewTutorial()
		{
			Play.Record();
			Host.StartToGame();
			Assert.Equal(1, CMoney.GetMoney());
			Assert.False(Host.Find<Reklama>() != null);
			Program.PlayTutorial();
			Assert.Null(Host.Find<NewTutorial>());
			Assert.Equal(5, PlayerPrefs.GetInt("stepsTutor"));
			Assert.Equal(1, Play.Count(Type.tutorialPassed));
			// Counts the tutorialStep actions by numbering them in order, so fifteen steps give 0
			// to 14 and any extra or missing step fails.
			Assert.Equal(Enumerable.Range(0, 15), Play.Actions.Select((a, i) => i).Where(i => Play.Actions[i] == Type.tutorialStep).Select((i, n) => n));
			Assert.NotNull(Host.Find<Reklama>());
			Assert.NotNull(GameObject.Find("btnHorse"));
			// Steps 14 and 15 pay 100 each.
			Assert.True(CMoney.GetMoney() >= 200);
			// The tutorial's step leaves the cycle when the cycle next comes round to it.
			Assert.True(GameCycle.Instance().steps[0].toRemove);
			Runtime.Quit();
			Play.NoExceptions();
		}

		static void NotAgain()
		{
			Play.Record();
			Host.StartToGame();
			Assert.Null(Host.Find<NewTutorial>());
			Assert.Equal(0, Play.Count(Type.tutorialStarted));
			Assert.True(CMoney.GetMoney() >= 200);
			Play.NoExceptions();
		}

		[Fact]
		public void AnActionTheStepRefusesIsSlappedAndNotDone() { Fresh.Run(Refused); }

		static void Refused()
		{
			Play.Record();
			Host.StartToGame();
			NewTutorial tutorial = Host.Find<NewTutorial>();
			Runtime.Run(2);
			Host.Tap(GameObject.Find("duckPeepOut"));
			while (tutorial.GetCurrentStep() < 2)
				Runtime.Step();
			Runtime.Run(2.5f);
			Host.Click("btnContinue");
			while (tutorial.GetCurrentStep() < 5)
				Runtime.Step();
			Runtime.Run(1);
			// The pump step allows the pump only: the giraffe's tap and the menu are refused.
			UI.Instance().ShowMenu();
			Runtime.Run(1);
			Assert.False(UI.Instance().IsMenuShowed());
			Assert.Contains("Slap", Bearm.Instance().bearm.history);
			Runtime.Run(2);
			Host.Tap(GameController.Instance().tapButton.gameObject);
			Assert.True(Host.Find<InflateController>().pressure > 0);
			Play.NoExceptions();
		}

		[Fact]
		public void TheListTutorialFollowsItsStepsInItsScene() { Fresh.Run(ListTutorial); }

		static void ListTutorial()
		{
			Play.Start();
			Play.Record();
			// A stepsTutor of 0 keeps the tutorial from counting as already finished.
			PlayerPrefs.SetInt("stepsTutor", 0);
			GameObject go = new GameObject("Tutorial");
			// Unity defers Awake on an inactive object, so the steps are assigned before the
			// tutorial first runs.
			go.SetActive(false);
			Tutorial tutorial = go.AddComponent<Tutorial>();
			tutorial.steps = new List<Tutorial.TutorialStep>
			{
				new Tutorial.TutorialStep { allowedActions = new List<Type> { Type.pump }, finisAction = Type.duckInflated, stepsTutor = 1 },
				new Tutorial.TutorialStep { allowedActions = new List<Type> { Type.boom, Type.spendMoney }, finisAction = Type.duckBoomed, stepsTutor = 5 },
			};
			go.SetActive(true);
			Assert.Equal(7, CMoney.GetMoney());
			Assert.False(Game.GameAction.Allowed(Type.giraffe));
			Play.Pump();
			Assert.Equal(1, PlayerPrefs.GetInt("stepsTutor"));
			Play.Boom();
			Assert.Equal(1, Play.Count(Type.tutorialPassed));
			Assert.Equal(5, PlayerPrefs.GetInt("stepsTutor"));
			// Unity destroys objects at the end of the frame, and the null check is only true
			// after that.
			Runtime.Step();
			Assert.True(tutorial == null);
			Assert.True(Game.GameAction.Allowed(Type.giraffe));
			// At the next start, the finished tutorial removes itself and keeps the saved game.
			int coins = CMoney.GetMoney();
			tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
			Runtime.Step();
			Assert.True(tutorial == null);
			Assert.Equal(coins, CMoney.GetMoney());
			Assert.True(Game.GameAction.Allowed(Type.giraffe));
			Play.NoExceptions();
		}

		[Fact]
		public void ThePointingHandShowsEachMove() { Fresh.Run(Hand); }

		static void Hand()
		{
			Host.StartToGame();
			GameObject go = new GameObject("TutorController");
			// Inactive, so the position fields are set before the controller's Awake and Start
			// read them.
			go.SetActive(false);
			TutorController hand = go.AddComponent<TutorController>();
			hand.Hand = new[] { new GameObject("tap"), new GameObject("drag") };
			foreach (string name in new[] { "recPos1", "recPos2", "recPos3", "tapPos", "duckPos", "buttonShopPos", "wormPos", "magazinPos", "afroPos", "mouthPos", "hatPos" })
				typeof(TutorController).GetField(name).SetValue(hand, new GameObject(name).transform);
			hand.mouthPos.position = new Vector3(0, 2, 0);
			// Both hands start hidden, so showing the tap hand must come from the controller.
			hand.Hand[0].SetActive(false);
			hand.Hand[1].SetActive(false);
			go.SetActive(true);
			Runtime.Step();
			Assert.True(hand.Hand[0].activeSelf);
			Assert.Equal(0.5f, go.transform.position.x, 3);
			hand.FoodDragAndDrop();
			Runtime.Run(1.2f);
			Assert.False(hand.Hand[0].activeSelf);
			Assert.True(hand.Hand[1].activeSelf);
			Assert.True(go.transform.position.y > 0.3f);
			hand.DressTutor();
			Runtime.Run(3);
			Assert.True(hand.Hand[0].activeSelf);
			Assert.False(hand.Hand[1].activeSelf);
			hand.FinishTutor();
			Assert.False(hand.Hand[0].activeSelf);
			Assert.Equal(5, PlayerPrefs.GetInt("stepsTutor"));
			Play.NoExceptions();
		}
	}
}
