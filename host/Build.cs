// Small helpers for putting the scene and the prefabs together in code, as the Unity editor would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Build
{
	public const int GroundLayer = 8, EnemyLayer = 9, ContainerLayer = 10, BossLayer = 11;

	/// <summary>A new object, under a parent if one is given.</summary>
	public static GameObject Obj(string name, GameObject parent = null, string tag = null, int layer = 0)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		g.layer = layer;
		if (parent != null) g.transform.SetParent(parent.transform, false);
		return g;
	}

	public static GameObject At(this GameObject g, float x, float y, float z)
	{
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	public static GameObject Child(this GameObject g, string name, string tag = null, int layer = 0) { return Obj(name, g, tag, layer); }

	/// <summary>Adds a component and sets it up.</summary>
	public static T Add<T>(this GameObject g, Action<T> set = null) where T : Component
	{
		T c = g.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	/// <summary>A child with a trigger box of that size.</summary>
	public static BoxCollider Trigger(this GameObject g, float size)
	{
		return g.Add<BoxCollider>(b => { b.isTrigger = true; b.size = Vector3.one * size; });
	}

	public static BoxCollider Box(this GameObject g, float x, float y, float z)
	{
		return g.Add<BoxCollider>(b => b.size = new Vector3(x, y, z));
	}

	/// <summary>A prefab in the table: built the first time a Resources path asks for it, out of the scene.</summary>
	public static void Prefab(string path, Func<GameObject> build)
	{
		Resources.Register(path, () => Blanks(build()));
	}

	/// <summary>A prefab held by a field, not by a Resources path.</summary>
	public static GameObject Asset(GameObject g)
	{
		World.MakeAsset(Blanks(g));
		return g;
	}

	/// <summary>Fields that point at live characters or are set by the game: never blanks.</summary>
	static readonly HashSet<string> keepEmpty = new HashSet<string> { "attackTarget", "fsCol", "boss", "target", "trappedEnemy",
		"player", "boy", "thisCharacter", "thisEnemy", "boomer" };

	/// <summary>
	/// What only art would fill gets a blank: sprites, sounds, materials and textures are placeholder assets, UI
	/// texts, images, sliders and canvases are children named after the field, other objects are empty children.
	/// References between objects are wired by hand before this runs, so it only fills what is still empty.
	/// </summary>
	public static GameObject Blanks(GameObject root)
	{
		foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>().ToList())
			foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				object v = f.GetValue(b);
				Type t = f.FieldType;
				if (t.IsArray && (v == null || ((Array)v).Length == 0) && Art(t.GetElementType()))
					f.SetValue(b, Fill(Array.CreateInstance(t.GetElementType(), 1), t.GetElementType(), f.Name));
				if (v is IList && ((IList)v).Count == 0 && t.IsGenericType && Art(t.GetGenericArguments()[0]))
					Fill((IList)v, t.GetGenericArguments()[0], f.Name);
				if (v != null && !(v is UnityEngine.Object && !(UnityEngine.Object)v)) continue;
				if (Art(t)) f.SetValue(b, Resources.Load(f.Name, t));
				else if (t == typeof(Text) || t == typeof(Image) || t == typeof(Slider) || t == typeof(Canvas))
					f.SetValue(b, UI(b.gameObject, f.Name, t));
				else if (t == typeof(GameObject) && !keepEmpty.Contains(f.Name))
					f.SetValue(b, Obj(f.Name, b.gameObject));
			}
		return root;
	}

	static bool Art(Type t) { return t == typeof(AudioClip) || t == typeof(Sprite) || t == typeof(Material) || t == typeof(Texture2D) || t == typeof(Texture); }

	static IList Fill(IList list, Type t, string name)
	{
		for (int i = 0; i < list.Count; i++) list[i] = Resources.Load(name + i, t);
		if (list.Count == 0) list.Add(Resources.Load(name + 0, t));
		return list;
	}

	/// <summary>A UI element on its own child object.</summary>
	public static Component UI(GameObject parent, string name, Type type)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<RectTransform>();
		return g.AddComponent(type);
	}

	public static T UI<T>(GameObject parent, string name) where T : Component { return (T)UI(parent, name, typeof(T)); }
}
