/*
 * Fills the built scene's unset serialized fields by reflection. Scene snapshots every part of
 * every object, Object walks each part's game-declared fields, and Value picks a fill by field
 * type, recursing into arrays, lists and serializable classes. Parts that Value adds on new
 * children are filled on a later pass, and the made table limits how deep that chain goes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

// What the scene's inspector would hold where the builder sets nothing: blank placeholder art and
// sound, empty events, strings and lists, a child object for a missing part, and the scene's own
// part where a field names a singleton or one of the shared parts.
public static class Fill
{
	// Parts that the filler made, with their depth: two levels down, fields of game types stay
	// unset, so it ends.
	static readonly Dictionary<Component, int> made = new Dictionary<Component, int>();

	/// <summary>
	/// Repeats passes until one finds no unprocessed part, since filling adds children whose parts
	/// need filling too; done keeps each part to a single fill.
	/// </summary>
	public static void Scene()
	{
		var done = new HashSet<Component>();
		for (bool more = true; more;)
		{
			more = false;
			// ToArray snapshots the parts, so components added during the pass don't change the
			// sequence being read.
			foreach (Component c in UnityStub.Runtime.Objects.SelectMany(g => g.GetComponents<Component>()).ToArray())
				if (!(c is Transform) && done.Add(c))
				{
					if (c is SpriteRenderer sr && sr.sprite == null)
						sr.sprite = new Sprite { name = c.name };
					if (c is UnityEngine.UI.Image img && img.sprite == null)
						img.sprite = new Sprite { name = c.name };
					Object(c, c);
					more = true;
				}
		}
	}

	static IEnumerable<FieldInfo> Fields(Type type)
	{
		// Stops at engine or object base types, so only fields declared by game classes are
		// walked; readonly and delegate fields, and private ones without SerializeField, are left
		// out.
		for (Type t = type; t != null && t.Assembly != typeof(GameObject).Assembly && t != typeof(object); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
					yield return f;
	}

	static void Object(object target, Component part)
	{
		foreach (FieldInfo f in Fields(target.GetType()))
		{
			object v = f.GetValue(target);
			object filled = Value(f.FieldType, v, f.Name, part);
			// A value type is written back every time, because Value fills a boxed copy of a
			// struct rather than the field itself.
			if (!ReferenceEquals(filled, v) || f.FieldType.IsValueType)
				f.SetValue(target, filled);
		}
	}

	static object Value(Type type, object v, string name, Component part)
	{
		GameObject owner = part.gameObject;
		if (type == typeof(string))
			return v ?? "";
		if (type.IsArray)
		{
			var a = (Array)v;
			// An empty Sprite array becomes four numbered sprites; any other null or empty array
			// becomes a zero-length one.
			if (a == null || a.Length == 0)
				return type.GetElementType() == typeof(Sprite) ? Sprites(name, 4).ToArray() : (a ?? Array.CreateInstance(type.GetElementType(), 0));
			for (int i = 0; i < a.Length; i++)
				a.SetValue(Value(type.GetElementType(), a.GetValue(i), name, part), i);
			return a;
		}
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			var list = (IList)(v ?? Activator.CreateInstance(type));
			Type e = type.GetGenericArguments()[0];
			if (list.Count == 0 && e == typeof(Sprite))
				foreach (Sprite s in Sprites(name, 4))
					list.Add(s);
			for (int i = 0; i < list.Count; i++)
				list[i] = Value(e, list[i], name, part);
			return list;
		}
		// The test uses UnityEngine.Object's own comparison, so an object that compares equal to
		// null is filled like a missing one.
		if (v is UnityEngine.Object o && o != null)
			return v;
		if (type == typeof(Sprite))
			return new Sprite { name = name };
		if (type == typeof(AudioClip))
			return new AudioClip { name = name };
		if (type == typeof(Texture2D))
			return new Texture2D(64, 64) { name = name };
		if (type == typeof(Material))
			return new Material { name = name };
		if (type == typeof(AnimationCurve))
			return v ?? AnimationCurve.Linear(0, 0, 1, 1);
		if (type == typeof(GameObject))
			return Child(owner, name);
		if (typeof(Component).IsAssignableFrom(type))
		{
			if (type.IsAbstract || type.IsInterface)
				return v;
			// For a singleton, the first non-prefab part found is returned even when there is
			// none, which leaves null; a shared kind with no part falls through to making one.
			if (IsSingleton(type) || Shared.Contains(type))
			{
				Component existing = UnityStub.Runtime.Objects.Where(g => !UnityStub.Runtime.IsPrefab(g)).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
				if (existing != null || IsSingleton(type))
					return existing;
			}
			int depth = made.TryGetValue(part, out int d) ? d + 1 : 1;
			// A game-type field is left as it is three levels down, or when its type is the
			// filling part's own type or a base of it: a filler-made part at depth 2 gives depth 3
			// and stops.
			if (type.Assembly == typeof(Duck).Assembly && (depth > 2 || type.IsAssignableFrom(part.GetType())))
				return v;
			GameObject child = Child(owner, name);
			if (type == typeof(Transform))
				return child.transform;
			if (type == typeof(RectTransform))
				return UnityStub.Runtime.ReplaceTransform(child, typeof(RectTransform));
			if (type == typeof(ImageAnimator))
				child.AddComponent<UnityEngine.UI.Image>();
			Component added = child.GetComponent(type) ?? child.AddComponent(type);
			if (type.Assembly == typeof(Duck).Assembly)
				made[added] = depth;
			return added;
		}
		if (type.IsEnum || type.IsPrimitive || type.Assembly == typeof(GameObject).Assembly && type.IsValueType)
			return v;
		if (!type.IsDefined(typeof(SerializableAttribute)) && !typeof(UnityEvent).IsAssignableFrom(type))
			return v;
		// Serializable classes and events are created when null and filled with the same part as
		// owner.
		object value = v ?? Activator.CreateInstance(type);
		Object(value, part);
		return value;
	}

	// The scene's one part of each of these kinds, which other parts point at.
	static readonly HashSet<Type> Shared = new HashSet<Type> { typeof(Fish), typeof(DuckAnimator), typeof(Giraffe), typeof(InflateController), typeof(BoomController), typeof(BoostedPump), typeof(TaskHint), typeof(Reklama), typeof(Buff) };

	static bool IsSingleton(Type type)
	{
		for (Type t = type; t != null; t = t.BaseType)
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(MonoSingleton<>))
				return true;
		return false;
	}

	static GameObject Child(GameObject owner, string name)
	{
		var go = new GameObject(name);
		if (owner.transform is RectTransform)
			UnityStub.Runtime.ReplaceTransform(go, typeof(RectTransform));
		go.transform.SetParent(owner.transform, false);
		return go;
	}

	static IEnumerable<Sprite> Sprites(string name, int n)
	{
		for (int i = 0; i < n; i++)
			yield return new Sprite { name = name + i };
	}
}
