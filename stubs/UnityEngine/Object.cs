// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): a plain runtime without a renderer. Lifecycle messages are found by
// name and sent by UnityStub.Runtime, which the host steps frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityStub;

namespace UnityEngine
{
	/// <summary>
	/// Each object takes an id from a static counter, and that id is its hash; the destroyed flag
	/// makes it compare equal to null. A GameObject keeps its components in a list headed by its
	/// Transform. Creation, activation, adding components and destroying are handed to Runtime,
	/// which sends the lifecycle messages.
	/// </summary>
	public class Object
	{
		static int nextId = 1;
		internal int id = nextId++;
		internal bool destroyed;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

		public override int GetHashCode() { return id; }

		// Unity's rule: a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { Runtime.Destroy(obj, t); }

		public static void DestroyImmediate(Object obj) { Runtime.DestroyNow(obj); }

		/// <summary>
		/// Unity keeps only root objects and gives a warning for a child. This stub marks the
		/// child's root instead and moves nothing to a separate scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			return Runtime.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => c != null && type.IsInstanceOfType(c)).Cast<Object>().ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Runtime.Clone(original, null, null, null); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Runtime.Clone(original, null, null, parent); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Runtime.Clone(original, position, rotation, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Runtime.Clone(original, position, rotation, parent); }

		public static Object Instantiate(Object original) { return Runtime.Clone(original, null, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Runtime.Clone(original, position, rotation, null); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		// A prefab: kept out of the scene (never active, never found), cloned by Instantiate.
		internal bool asset;
		public int layer;
		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws when a tag that is not defined
		/// is assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Runtime.Register(this);
			AddComponent<Transform>();
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform p = transform.parent;
				return activeSelfValue && !destroyed && !asset && (p == null || p.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfValue)
				return;
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			if (wasActive != activeInHierarchy)
				Runtime.ActiveChanged(this, !wasActive);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type) && components.Count > 0)
				return components[0].GetType() == type ? components[0] : Runtime.ReplaceTransform(this, type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Runtime.Added(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

		/// <summary>
		/// A method that no component has is skipped silently here, unlike Unity, whose default
		/// options log an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName) { foreach (Component c in components.ToArray()) Runtime.Send(c, methodName); }

		/// <summary>
		/// Only an exact name matches here, while Unity also reads a name with slashes as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Runtime.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue)
					return;
				enabledValue = value;
				if (gameObject.activeInHierarchy)
					Runtime.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return enabledValue && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object[] args = value == null ? new object[0] : new[] { value };
			IEnumerator routine = (IEnumerator)Runtime.FindMethod(GetType(), methodName, args.Length).Invoke(this, args);
			return Runtime.StartCoroutine(this, routine, methodName);
		}

		// Unity's rule: a name stops only the coroutines started by that name.
		public void StopCoroutine(string methodName) { Runtime.StopCoroutines(this, c => c.methodName == methodName); }

		public void StopCoroutine(Coroutine routine) { Runtime.StopCoroutines(this, c => routine != null && c == routine.state); }

		public void Invoke(string methodName, float time) { Runtime.Invoke(this, methodName, time); }

		public void CancelInvoke(string methodName) { Runtime.CancelInvoke(this, methodName); }

		public void CancelInvoke() { Runtime.CancelInvoke(this, null); }

		public bool IsInvoking(string methodName) { return Runtime.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Unlike Unity, this sends no Awake or OnEnable to the new instance.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject { return Activator.CreateInstance<T>(); }
	}
}
