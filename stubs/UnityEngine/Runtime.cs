// Not part of Unity: the stand-in engine's frame loop, which the host drives. It sends the
// lifecycle messages by name, runs coroutines and invokes, destroys at the end of a frame, clones
// objects for Instantiate, and hands a scene load to the host's loader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityStub
{
	/// <summary>
	/// Holds shared static state: the live GameObjects, the components already sent Awake and
	/// Start, and the pending coroutines, invokes, destructions and scene loads. Each Step call
	/// from the host is one frame. It sends Start, FixedUpdate, the trigger messages and Update,
	/// resumes coroutines, fires the invokes that are due, and sends LateUpdate. It then resumes
	/// the end-of-frame coroutines, activates the loads and destroys what is due.
	/// </summary>
	public sealed class RoutineState
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Func<bool> ready;
		internal bool endOfFrame, done;
	}

	public static class Runtime
	{
		public static float FrameDelta = 0.02f;
		public static string DataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? "save";
		// The host's loader: called with the scene's name or build index once its load activates.
		public static Action<object> SceneLoader;
		public static bool Echo = true;
		public static readonly List<string> Messages = new List<string>();
		public static readonly List<string> Exceptions = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		static readonly List<Tuple<UnityEngine.Object, float>> doomed = new List<Tuple<UnityEngine.Object, float>>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed).ToArray(); } }

		internal static void Register(GameObject go) { objects.Add(go); }

		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static bool IsPrefab(GameObject go) { return go.transform.root.gameObject.asset; }

		internal static void Log(string message, LogType type)
		{
			Messages.Add(message);
			if (type == LogType.Exception)
				Exceptions.Add(message);
			if (Echo)
				Console.WriteLine((type == LogType.Log ? "" : type + ": ") + message);
			Application.RaiseLog(message, "", type);
		}

		// Any access level, found in the type or its bases, the most derived first.
		public static MethodInfo FindMethod(Type type, string name, int argc)
		{
			var key = Tuple.Create(type, name, argc);
			if (methods.TryGetValue(key, out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc && !m.ContainsGenericParameters);
			return methods[key] = found;
		}

		// Sends a message if the component has it; an exception is logged, as the engine does.
		public static object Send(Component c, string message, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), message, args.Length);
			if (m == null)
				return null;
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb)
					StartCoroutine(mb, e, null);
				return r;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		static bool Live(Component c)
		{
			return c != null && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
		}

		static void Wake(Component c)
		{
			if (!c.gameObject.activeInHierarchy || c.destroyed)
				return;
			if (awoken.Add(c))
				Send(c, "Awake");
			if (Live(c) && c is Behaviour)
				Send(c, "OnEnable");
		}

		internal static void Added(Component c)
		{
			foreach (RequireComponent r in c.GetType().GetCustomAttributes(typeof(RequireComponent), true))
				if (c.gameObject.GetComponent(r.type) == null)
					c.gameObject.AddComponent(r.type);
			if (!cloning)
				Wake(c);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				// Only what was (or now is) active under go changes.
				bool chain = true;
				for (Transform x = t; x != go.transform; x = x.parent)
					chain &= x.gameObject.activeSelf;
				if (!chain)
					continue;
				foreach (Component c in t.gameObject.components.ToArray())
				{
					if (nowActive)
						Wake(c);
					else if (awoken.Contains(c) && c is Behaviour b && b.enabled)
						Send(c, "OnDisable");
				}
				if (!nowActive)
					StopCoroutines(null, r => r.owner.gameObject == t.gameObject);
			}
		}

		// Frames

		public static void Step()
		{
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameDelta;
			Time.frameCount++;
			foreach (Component c in Behaviours())
				if (awoken.Contains(c) && Live(c) && started.Add(c))
					Send(c, "Start");
			// FixedUpdate runs exactly once per Step here, while Unity runs it zero or more times
			// per frame to keep pace with its fixed timestep.
			Broadcast("FixedUpdate");
			Triggers();
			Broadcast("Update");
			ResumeRoutines(false);
			foreach (var inv in invokes.Where(i => i.Item3 <= Time.time).ToArray())
			{
				invokes.Remove(inv);
				if (inv.Item1 != null)
					Send(inv.Item1, inv.Item2);
			}
			Broadcast("LateUpdate");
			ResumeRoutines(true);
			KeysDown.Clear();
			foreach (AsyncOperation op in loads.Where(l => l.allowSceneActivation).ToArray())
			{
				loads.Remove(op);
				foreach (GameObject go in Objects.Where(g => g.transform.parent == null && !g.keepOnLoad && !g.asset))
					DestroyNow(go);
				SceneLoader?.Invoke(op.scene);
				op.isDone = true;
			}
			// At the end of the frame, after a scene's Awake too, as the engine does.
			foreach (var d in doomed.Where(d => d.Item2 <= Time.time).ToArray())
			{
				doomed.Remove(d);
				DestroyNow(d.Item1);
			}
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += FrameDelta)
				Step();
		}

		static List<Component> Behaviours()
		{
			return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).Where(c => c is Behaviour).ToList();
		}

		// The physics' part: two colliders, one of them a trigger, whose bounds meet get
		// OnTriggerEnter2D; when they part (or one is gone), OnTriggerExit2D.
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		/// <summary>
		/// Unlike Unity's 2D physics, this tests only the axis-aligned bounds and counts bounds
		/// that merely touch as overlapping. It needs no Rigidbody2D on either side and never sends
		/// OnTriggerStay2D.
		/// </summary>
		static void Triggers()
		{
			Collider2D[] all = Behaviours().OfType<Collider2D>().Where(c => c.enabled).ToArray();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i].bounds, all[j].bounds))
						now.Add(all[i].id < all[j].id ? Tuple.Create(all[i], all[j]) : Tuple.Create(all[j], all[i]));
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray())
				Touch(pair, "OnTriggerEnter2D");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
				Touch(pair, "OnTriggerExit2D");
			touching = now;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			return Math.Abs(a.center.x - b.center.x) <= a.extents.x + b.extents.x && Math.Abs(a.center.y - b.center.y) <= a.extents.y + b.extents.y;
		}

		static void Touch(Tuple<Collider2D, Collider2D> pair, string message)
		{
			foreach (var side in new[] { Tuple.Create(pair.Item1, pair.Item2), Tuple.Create(pair.Item2, pair.Item1) })
				if (side.Item1 != null)
					foreach (Component c in side.Item1.gameObject.components.ToArray())
						if (c is MonoBehaviour && Live(c))
							Send(c, message, side.Item2);
		}

		static void Broadcast(string message)
		{
			foreach (Component c in Behaviours())
				if (started.Contains(c) && Live(c))
					Send(c, message);
		}

		// Input from the host: a key pressed for one frame, and the pointer's messages.

		public static void PressKey(KeyCode key) { KeysDown.Add(key); }

		public static void Pointer(GameObject target, string message, Vector3 screenPosition)
		{
			Input.mousePosition = screenPosition;
			foreach (Component c in target.components.ToArray())
				if (Live(c))
					Send(c, message);
		}

		/// <summary>
		/// Unlike Unity's quit, nothing is disabled or destroyed here, so no OnDisable or OnDestroy
		/// follows OnApplicationQuit.
		/// </summary>
		public static void Quit()
		{
			foreach (Component c in Behaviours())
				Send(c, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// Coroutines and invokes

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine();
			co.state.owner = owner;
			co.state.methodName = name;
			co.state.stack.Push(routine);
			routines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			RoutineState s = co.state;
			s.ready = null;
			s.endOfFrame = false;
			while (!s.done)
			{
				IEnumerator top = s.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
					s.stack.Clear();
				}
				if (!more)
				{
					if (s.stack.Count > 0)
						s.stack.Pop();
					if (s.stack.Count == 0)
					{
						s.done = true;
						routines.Remove(co);
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					s.stack.Push(nested);
					continue;
				}
				if (y is WaitForSeconds w)
				{
					float until = Time.time + w.seconds;
					s.ready = () => Time.time >= until;
				}
				else if (y is WaitForEndOfFrame)
					s.endOfFrame = true;
				else if (y is Coroutine other)
					s.ready = () => other.state.done;
				else if (y is AsyncOperation op)
					s.ready = () => op.isDone;
				return;
			}
		}

		static void ResumeRoutines(bool endOfFrame)
		{
			foreach (Coroutine co in routines.ToArray())
			{
				RoutineState s = co.state;
				if (s.done || s.endOfFrame != endOfFrame || !routines.Contains(co) || s.owner == null)
					continue;
				if (s.ready == null || s.ready())
					Advance(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<RoutineState, bool> which)
		{
			foreach (Coroutine co in routines.ToArray())
				if ((ReferenceEquals(owner, null) || ReferenceEquals(co.state.owner, owner)) && which(co.state))
				{
					co.state.done = true;
					routines.Remove(co);
				}
		}

		internal static void Invoke(MonoBehaviour owner, string name, float delay) { invokes.Add(Tuple.Create(owner, name, Time.time + delay)); }

		internal static void CancelInvoke(MonoBehaviour owner, string name) { invokes.RemoveAll(i => ReferenceEquals(i.Item1, owner) && (name == null || i.Item2 == name)); }

		internal static bool IsInvoking(MonoBehaviour owner, string name) { return invokes.Any(i => ReferenceEquals(i.Item1, owner) && i.Item2 == name); }

		// Destroy

		internal static void Destroy(UnityEngine.Object obj, float delay)
		{
			if (obj != null)
				doomed.Add(Tuple.Create(obj, Time.time + delay));
		}

		public static void DestroyNow(UnityEngine.Object obj)
		{
			if (obj == null)
				return;
			if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				Forget(c);
				return;
			}
			// An asset, such as a material copy, is only marked.
			if (!(obj is GameObject go))
			{
				obj.destroyed = true;
				return;
			}
			foreach (Transform t in go.transform.SelfAndDescendants().Reverse())
			{
				foreach (Component k in t.gameObject.components.ToArray())
					Forget(k);
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
		}

		// A destroyed component: OnDisable if it was live, OnDestroy if it woke, then nothing more.
		static void Forget(Component c)
		{
			if (awoken.Contains(c) && Live(c))
				Send(c, "OnDisable");
			if (awoken.Contains(c))
				Send(c, "OnDestroy");
			c.destroyed = true;
			awoken.Remove(c);
			started.Remove(c);
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, r => true);
				CancelInvoke(mb, null);
			}
		}

		// Scenes

		internal static AsyncOperation LoadAsync(object scene)
		{
			var op = new AsyncOperation { scene = scene };
			loads.Add(op);
			return op;
		}

		// Instantiate: a clone of the object's tree; serialized fields are copied and references
		// into the tree point at the clone.

		static bool cloning;

		internal static UnityEngine.Object Clone(UnityEngine.Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			cloning = true;
			GameObject copy;
			try
			{
				copy = CloneTree(source, map);
			}
			finally
			{
				cloning = false;
			}
			foreach (var pair in map.ToArray())
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, pair.Value, map);
			copy.name = source.name + "(Clone)";
			Transform tr = copy.transform;
			bool active = copy.activeSelfValue;
			copy.activeSelfValue = false;
			if (parent != null)
				tr.SetParent(parent, false);
			if (position.HasValue)
				tr.position = position.Value;
			if (rotation.HasValue)
				tr.rotation = rotation.Value;
			copy.SetActive(active);
			if (active && !copy.activeInHierarchy)
				copy.activeSelfValue = true;
			return (UnityEngine.Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name);
			map[source] = copy;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.activeSelfValue = source.activeSelfValue;
			Transform st = source.transform;
			Transform ct = copy.transform;
			if (st is RectTransform srt)
			{
				ct = ReplaceTransform(copy, typeof(RectTransform));
				((RectTransform)ct).sizeDelta = srt.sizeDelta;
				((RectTransform)ct).pivot = srt.pivot;
			}
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			map[st] = ct;
			foreach (Component c in source.components.Skip(1))
				map[c] = copy.GetComponent(c.GetType()) is Component existing && !map.ContainsValue(existing) ? existing : copy.AddComponent(c.GetType());
			foreach (Transform child in st.children)
				CloneTree(child.gameObject, map).transform.SetParent(ct, false);
			return copy;
		}

		public static Transform ReplaceTransform(GameObject go, Type type)
		{
			Transform old = go.transform;
			var t = (Transform)Activator.CreateInstance(type, true);
			t.gameObject = go;
			t.localPosition = old.localPosition;
			t.localRotation = old.localRotation;
			t.localScale = old.localScale;
			go.components[0] = t;
			foreach (Transform child in old.children)
				child.parentValue = t;
			t.children.AddRange(old.children);
			if (old.parentValue != null)
			{
				int i = old.parentValue.children.IndexOf(old);
				old.parentValue.children[i] = t;
				t.parentValue = old.parentValue;
			}
			return t;
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(UnityEngine.Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum)
				return v;
			if (v is UnityEngine.Object o)
				return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (v is Array a)
			{
				Array c = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					c.SetValue(CopyValue(a.GetValue(i), map), i);
				return c;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)v)
					list.Add(CopyValue(e, map));
				return list;
			}
			// An instance of a class not marked Serializable is shared with the original here,
			// while Unity does not serialize such a field, so the clone keeps the field's own
			// initial value. A struct is returned as it stands, so object references inside it are
			// not remapped to the clone as Unity would remap them.
			if (type.IsValueType || !type.IsSerializable || type.GetConstructor(Type.EmptyTypes) == null)
				return v;
			object copy = Activator.CreateInstance(type);
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
