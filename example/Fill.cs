using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

// What the scene's inspector would hold where the builder sets nothing: blank placeholder art and
// sound, empty events, strings and lists, a child object for a missing part, and the scene's own
// object where a field names a game type that the scene holds.
public static class Fill
{
	public static void Scene(IEnumerable<GameObject> objects)
	{
		var done = new HashSet<Component>();
		for (bool more = true; more;)
		{
			more = false;
			foreach (Component c in UnityStub.Runtime.Objects.SelectMany(g => g.GetComponents<Component>()).ToArray())
				if (!(c is Transform) && done.Add(c))
				{
					if (c is SpriteRenderer sr && sr.sprite == null)
						sr.sprite = new Sprite { name = c.name };
					if (c is UnityEngine.UI.Image img && img.sprite == null)
						img.sprite = new Sprite { name = c.name };
					Object(c, c.gameObject);
					more = true;
				}
		}
	}

	static IEnumerable<FieldInfo> Fields(Type type)
	{
		for (Type t = type; t != null && t.Assembly != typeof(GameObject).Assembly && t != typeof(object); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
					yield return f;
	}

	static void Object(object target, GameObject owner)
	{
		foreach (FieldInfo f in Fields(target.GetType()))
		{
			object v = f.GetValue(target);
			object filled = Value(f.FieldType, v, f.Name, owner);
			if (!ReferenceEquals(filled, v) || f.FieldType.IsValueType)
				f.SetValue(target, filled);
		}
	}

	static object Value(Type type, object v, string name, GameObject owner)
	{
		if (type == typeof(string))
			return v ?? "";
		if (type.IsArray)
		{
			var a = (Array)v;
			if (a == null || a.Length == 0)
				return type.GetElementType() == typeof(Sprite) ? Sprites(name, 4).ToArray() : (a ?? Array.CreateInstance(type.GetElementType(), 0));
			for (int i = 0; i < a.Length; i++)
				a.SetValue(Value(type.GetElementType(), a.GetValue(i), name, owner), i);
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
				list[i] = Value(e, list[i], name, owner);
			return list;
		}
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
			if (type.Assembly == typeof(Duck).Assembly)
			{
				Component existing = UnityStub.Runtime.Objects.Where(g => !UnityStub.Runtime.IsPrefab(g)).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
				if (existing != null || IsSingleton(type))
					return existing;
			}
			GameObject child = Child(owner, name);
			if (type == typeof(Transform))
				return child.transform;
			if (type == typeof(RectTransform))
				return UnityStub.Runtime.ReplaceTransform(child, typeof(RectTransform));
			if (type == typeof(ImageAnimator))
				child.AddComponent<UnityEngine.UI.Image>();
			return child.GetComponent(type) ?? child.AddComponent(type);
		}
		if (type.IsEnum || type.IsPrimitive || type.Assembly == typeof(GameObject).Assembly && type.IsValueType)
			return v;
		if (!type.IsDefined(typeof(SerializableAttribute)) && !typeof(UnityEvent).IsAssignableFrom(type))
			return v;
		object value = v ?? Activator.CreateInstance(type);
		Object(value, owner);
		return value;
	}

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
