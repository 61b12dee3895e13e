using System;
using System.Linq;
using UnityEngine;
using UnityStub;

// Starts the game the way the Unity player does and runs it for a while.
public static class Program
{
	public static void Main(string[] args)
	{
		Console.WriteLine("Saved prefs: " + System.IO.Path.GetFullPath(Application.persistentDataPath));
		Game.GameAction.AddListener((Game.GameAction.Type type, System.Collections.Generic.List<object> p) => Console.WriteLine("[" + Time.time.ToString("F1") + " s] " + type + (p != null && p.Count > 0 ? " " + string.Join(", ", p) : "")));
		Host.StartToGame();
		Console.WriteLine("== game scene loaded; coins " + CMoney.GetMoney());
		// The pump: taps on the tap button until the duck floats.
		GameObject pump = GameController.Instance().tapButton.gameObject;
		for (int i = 0; i < 12; i++)
		{
			Host.Tap(pump);
			Runtime.Run(0.6f);
		}
		// The burst: a tap on the floating duck.
		Host.Tap(Duck.Instance().gameObject);
		Runtime.Run(1);
		// The egg: a tap when it falls.
		Egg egg = Host.Find<Egg>();
		if (egg != null)
			Host.Tap(egg.gameObject);
		Runtime.Run(5);
		// Feeding: three foods dragged from the shelf to the duck's mouth, then the new dress.
		Vector3 mouth = Duck.Instance().GetDress(Slot.Type.mouth).transform.position;
		foreach (int food in new[] { 0, 0, 1 })
		{
			Host.Drag(UI.Instance().foods[food].gameObject, mouth);
			Runtime.Run(1.5f);
		}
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
}
