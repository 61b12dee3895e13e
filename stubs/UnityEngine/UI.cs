// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: UI graphics and
// texts hold their values; a UnityEvent calls its listeners in order; a button's click is the
// host invoking its onClick.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	/// <summary>
	/// A UnityEvent keeps its persistent calls in three parallel lists, looks each method up by
	/// name through Runtime.FindMethod, and rethrows a listener's exception unwrapped. The UI
	/// classes only hold values and draw nothing.
	/// </summary>
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	// The scene's persistent calls (a target object, a method's name and an optional argument,
	// so that a clone calls its own parts) and the listeners added at run time, called in that
	// order.
	[Serializable]
	public class UnityEvent
	{
		[SerializeField] List<Object> targets = new List<Object>();
		[SerializeField] List<string> names = new List<string>();
		[SerializeField] List<object> arguments = new List<object>();
		readonly List<UnityAction> runtime = new List<UnityAction>();

		public void AddListener(UnityAction call) { runtime.Add(call); }

		public void RemoveListener(UnityAction call) { runtime.Remove(call); }

		// What the scene's inspector would hold: a method of a scene object, with or without one
		// argument.
		public void AddPersistentListener(UnityAction call) { AddPersistentListener((Object)call.Target, call.Method.Name, null); }

		public void AddPersistentListener(Object target, string method, object argument)
		{
			targets.Add(target);
			names.Add(method);
			arguments.Add(argument);
		}

		public string GetPersistentMethodName(int index) { return index < names.Count ? names[index] : ""; }

		public void Invoke()
		{
			for (int i = 0; i < targets.Count; i++)
				if (targets[i] != null)
				{
					object[] args = arguments[i] == null ? new object[0] : new[] { arguments[i] };
					try
					{
						UnityStub.Runtime.FindMethod(targets[i].GetType(), names[i], args.Length).Invoke(targets[i], args);
					}
					catch (System.Reflection.TargetInvocationException e)
					{
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
				}
			foreach (UnityAction a in runtime.ToArray())
				a();
		}
	}

	/// <summary>
	/// Only run-time listeners exist in this stub, while Unity's generic event also keeps
	/// persistent calls.
	/// </summary>
	[Serializable]
	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> runtime = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { runtime.Add(call); }

		public void RemoveListener(UnityAction<T0> call) { runtime.Remove(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> a in runtime.ToArray())
				a(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public GameObject pointerDrag;
		public Vector2 position, delta;
	}

	public interface IEventSystemHandler { }

	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material = new Material();

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
	}

	public class Image : Graphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }

		public Sprite sprite;
		public Type type;
		public float fillAmount = 1;
		public bool fillClockwise = true;
		public bool preserveAspect;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public SpriteState spriteState;

		public Image image { get { return GetComponent<Image>(); } }
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite, pressedSprite, disabledSprite;
	}

	public class LayoutElement : Behaviour
	{
		public float preferredWidth = -1, preferredHeight = -1;
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}
}
