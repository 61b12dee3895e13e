using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;

namespace Tests
{
	// What a player does in the host's game scene, for the tests.
	public static class Play
	{
		// A saved game past the tutorial, with coins, started and walked in to the pump step.
		public static void Start(int coins = 100)
		{
			if (PlayerPrefs.GetInt("stepsTutor", 0) == 0)
				PlayerPrefs.SetInt("stepsTutor", 5);
			if (!PlayerPrefs.HasKey("lastDay"))
				PlayerPrefs.SetString("lastDay", System.DateTime.Now.ToString());
			CMoney.SetMoney(coins);
			Host.StartToGame();
			Runtime.Run(1);
		}

		public static Vector3 Mouth { get { return Duck.Instance().GetDress(Slot.Type.mouth).transform.position; } }

		public static void Feed(int food)
		{
			Host.Drag(UI.Instance().foods[food].gameObject, Mouth);
			Runtime.Run(0.5f);
		}

		// Taps the pump until the duck floats.
		public static void Pump()
		{
			int inflated = Count(Game.GameAction.Type.duckInflated);
			for (int i = 0; i < 30 && Count(Game.GameAction.Type.duckInflated) == inflated; i++)
			{
				Host.Tap(GameController.Instance().tapButton.gameObject);
				Runtime.Run(0.55f);
			}
		}

		// Puts a dress on the duck and waits out the task's count of it.
		public static void Wear(string dress)
		{
			Duck.Instance().DressUp(Scenes.Game.Dresses[dress], true);
			Runtime.Run(10);
		}

		// Takes the finished task's reward; a food that it opens is acknowledged and the discount
		// offered after it declined.
		public static void TakeReward(bool foodOpens)
		{
			Host.Click("btnYesCenter");
			Runtime.Run(2);
			if (!foodOpens)
				return;
			Host.Click("btnYesCenter");
			Runtime.Run(1.5f);
			Host.Click("btnNo");
			Runtime.Run(1);
		}

		public static void Boom()
		{
			Host.Tap(Duck.Instance().gameObject);
			Runtime.Run(0.5f);
		}

		public static int Count(Game.GameAction.Type type)
		{
			return Actions.Count(a => a == type);
		}

		public static readonly System.Collections.Generic.List<Game.GameAction.Type> Actions = new System.Collections.Generic.List<Game.GameAction.Type>();

		// Records every action from now on.
		public static void Record()
		{
			Game.GameAction.AddListener((Game.GameAction.Type t, System.Collections.Generic.List<object> p) => Actions.Add(t));
		}

		public static void NoExceptions()
		{
			Assert.Empty(Runtime.Exceptions);
		}
	}
}
