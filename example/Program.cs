using System;
using System.Linq;
using UnityEngine;
using UnityStub;

// Starts the game the way the Unity player does and plays it for a while: on a fresh save the
// tutorial first, then a round of the game cycle, feeding and a new dress.
public static class Program
{
	public static void Main(string[] args)
	{
		Console.WriteLine("Saved prefs: " + System.IO.Path.GetFullPath(Application.persistentDataPath));
		Game.GameAction.AddListener((Game.GameAction.Type type, System.Collections.Generic.List<object> p) => Console.WriteLine("[" + Time.time.ToString("F1") + " s] " + type + (p != null && p.Count > 0 ? " " + string.Join(", ", p) : "")));
		Host.StartToGame();
		Console.WriteLine("== game scene loaded; coins " + CMoney.GetMoney());
		if (Host.Find<NewTutorial>() != null)
			PlayTutorial();
		Runtime.Run(2);
		Round();
		// Feeding: three foods dragged from the shelf to the duck's mouth, then the new dress.
		foreach (int food in new[] { 0, 0, 1 })
			Feed(food);
		Host.Tap(GameController.Instance().newDressButton.gameObject);
		Runtime.Run(2);
		// A tap on the duck shows what it thinks of.
		Host.Tap(Host.Find<Exuviation>().gameObject);
		Runtime.Run(5);
		Console.WriteLine("== coins " + CMoney.GetMoney());
		Console.WriteLine("== the duck wears: " + string.Join(", ", Duck.Instance().NowDressed().Select(d => d.name)));
		Console.WriteLine("== exceptions: " + Runtime.Exceptions.Count);
		Runtime.Quit();
	}

	// Steps frames until the condition holds, for at most the given time.
	static void Until(Func<bool> done, float seconds = 30)
	{
		for (float t = 0; t < seconds && !done(); t += Runtime.FrameDelta)
			Runtime.Step();
	}

	static void Feed(int food)
	{
		Host.Drag(UI.Instance().foods[food].gameObject, Duck.Instance().GetDress(Slot.Type.mouth).transform.position);
		Runtime.Run(1.5f);
	}

	// Taps the pump until the duck floats, bursts it, and taps the egg that falls.
	static void Round()
	{
		int inflated = Runtime.Messages.Count;
		InflateController inflate = Host.Find<InflateController>();
		Until(() => inflate.currState == 9 && GameController.Instance().tapButton.gameObject.activeInHierarchy);
		for (int i = 0; i < 20 && inflate.currState != 8; i++)
		{
			Host.Tap(GameController.Instance().tapButton.gameObject);
			Runtime.Run(0.55f);
		}
		Runtime.Run(0.5f);
		Host.Tap(Duck.Instance().gameObject);
		Until(() => Host.Find<Egg>() != null, 3);
		Runtime.Run(0.5f);
		if (Host.Find<Egg>() != null)
			Host.Tap(Host.Find<Egg>().gameObject);
		Runtime.Run(3);
	}

	// The new tutorial as a player goes through it, step by step.
	public static void PlayTutorial()
	{
		NewTutorial tutorial = Host.Find<NewTutorial>();
		Func<int> step = () => tutorial == null ? 15 : tutorial.GetCurrentStep();
		Until(() => GameObject.Find("duckPeepOut") != null);
		Host.Tap(GameObject.Find("duckPeepOut"));
		Until(() => GameObject.Find("btnContinue") != null && step() == 2);
		Runtime.Run(2.5f);
		Host.Click("btnContinue");
		Until(() => step() == 5);
		Round();
		Until(() => step() == 8);
		Round();
		Until(() => step() == 9);
		Until(() => GameObject.Find("btnMenu") != null && step() == 9);
		Runtime.Run(2);
		Host.Click("btnMenu");
		Until(() => step() == 10);
		Runtime.Run(2);
		foreach (int food in new[] { 0, 0, 0 })
			Feed(food);
		Host.Tap(GameController.Instance().newDressButton.gameObject);
		Until(() => step() == 11);
		Host.Click("btnJournal");
		Runtime.Run(2);
		Host.Click("btnCloseJournal");
		Until(() => step() == 12);
		Dress worn = Duck.Instance().NowDressed().First();
		Host.Drag(Duck.Instance().GetDress(worn.slotType).gameObject, new Vector3(3, 3, 0));
		Until(() => step() == 13);
		Host.Tap(Host.Find<Exuviation>().gameObject);
		Until(() => GameObject.Find("btnTutorialClose") != null);
		Host.Click("btnTutorialClose");
		Until(() => step() == 14);
		Runtime.Run(1.5f);
		Host.Click("btnYesCenter");
		Until(() => tutorial == null);
	}
}
