using System.Linq;
using UnityEngine;
using UnityStub;

// The Unity player's part: it loads scene 0, steps frames, hands each scene load to the builder,
// and sends the pointer's messages to an object the way the input system would.
public static class Host
{
	public static void Boot()
	{
		Runtime.SceneLoader = Scenes.Load;
		Scenes.Load(0);
	}

	// From the splash to the game scene: the splash waits 6 s, the spinner 2 s.
	public static void StartToGame()
	{
		Boot();
		Runtime.Run(9);
	}

	static Vector3 Screen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	public static void Tap(GameObject target)
	{
		Vector3 p = Screen(target.transform.position);
		Runtime.Pointer(target, "OnMouseDown", p);
		Runtime.Step();
		// As the engine's input: released over the pressed object, UpAsButton comes before Up.
		Runtime.Pointer(target, "OnMouseUpAsButton", p);
		Runtime.Pointer(target, "OnMouseUp", p);
		Runtime.Step();
	}

	// Presses on the object, moves the pointer to a world point over a few frames, and releases.
	public static void Drag(GameObject target, Vector3 to)
	{
		Vector3 from = Screen(target.transform.position);
		Runtime.Pointer(target, "OnMouseDown", from);
		Runtime.Step();
		for (int i = 1; i <= 5; i++)
		{
			Runtime.Pointer(target, "OnMouseDrag", Vector3.Lerp(from, Screen(to), i / 5f));
			Runtime.Step();
		}
		Runtime.Pointer(target, "OnMouseUp", Screen(to));
		Runtime.Step();
	}

	// A UI button's click: the handler that the scene wires to it, when the pointer's ray reaches
	// its image.
	public static void Click(string name)
	{
		UnityEngine.UI.Button b = Object.FindObjectsOfType<UnityEngine.UI.Button>().First(x => x.name == name);
		if (b.interactable && (b.image == null || b.image.raycastTarget))
			b.onClick.Invoke();
		Runtime.Step();
	}

	public static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
}
