// Stand-in for Unity 4.6's assets and built-in components (renderers, materials, sprites, audio, animation,
// particles, lights, cameras, rigidbodies) and for Resources. They keep their values and do nothing else:
// there is no rendering or sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class Material : Object
	{
		public Color color = Color.white;
	}
	public class AudioClip : Object
	{
		/// <summary>Blank clips: one second long.</summary>
		public float length = 1f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[NonSerialized] Material instance;
		public Material sharedMaterial;
		/// <summary>As Unity: reading it gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (instance == null)
				{
					instance = new Material { name = sharedMaterial == null ? "Default-Material (Instance)" : sharedMaterial.name + " (Instance)" };
					if (sharedMaterial != null) instance.color = sharedMaterial.color;

				}
				return instance;
			}
			set { instance = value; sharedMaterial = value; }
		}
	}
	public class MeshRenderer : Renderer { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute;

		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>Stand-in only: triggers set and not yet read.</summary>
		public readonly List<string> triggers = new List<string>();
		public void SetBool(string n, bool v) { bools[n] = v; }
		public bool GetBool(string n) { bool v; return bools.TryGetValue(n, out v) && v; }
		public void SetTrigger(string n) { triggers.Add(n); }
		/// <summary>Stand-in only: the bools set, for the host's show command.</summary>
		public IDictionary<string, bool> Bools { get { return bools; } }
	}

	public class Animation : Behaviour
	{
		public string lastPlayed;
		public bool Play() { lastPlayed = ""; return true; }
		public bool Play(string n) { lastPlayed = n; return true; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public enum LightShadows { None, Hard, Soft }
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public LightShadows shadows;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Camera : Behaviour
	{
		/// <summary>Screen pixels per world unit of the stand-in's top-down view.</summary>
		public static float PixelsPerUnit = 20f;
		static readonly List<Camera> cameras = new List<Camera>();
		public Camera() { cameras.Add(this); }
		public static Camera main
		{
			get
			{
				cameras.RemoveAll(c => !c);
				return cameras.FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera") && !c.gameObject.isAsset && c.gameObject.activeInHierarchy);
			}
		}
		/// <summary>Straight down onto the x/z plane; the screen's centre is under the camera.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y, c.z + (p.y - Screen.height / 2f) / PixelsPerUnit), -Vector3.up);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (w.x - c.x) * PixelsPerUnit, Screen.height / 2f + (w.z - c.z) * PixelsPerUnit, c.y - w.y);
		}
	}

	public sealed class Event
	{
		public static Event current { get { return new Event { mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) }; } }
		public Vector2 mousePosition;
	}
	public static class GUI
	{
		public static void DrawTexture(Rect r, Texture t) { }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, Func<GameObject>> factories = new Dictionary<string, Func<GameObject>>();

		/// <summary>Stand-in only: the host's prefab table. The object is made on first load, out of the scene.</summary>
		public static void Register(string path, Func<GameObject> build) { factories[Key(path)] = build; }
		internal static void Clear() { assets.Clear(); factories.Clear(); }
		/// <summary>Paths are not case-sensitive, as in Unity.</summary>
		static string Key(string path) { return path.Trim('/').ToLowerInvariant(); }

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			string key = Key(path);
			Object o;
			if (!assets.TryGetValue(key + "|" + type.Name, out o))
			{
				o = Make(key, path.Trim('/'), type);
				assets[key + "|" + type.Name] = o;
			}
			return o;
		}
		static Object Make(string key, string path, Type type)
		{
			Func<GameObject> build;
			if (type == typeof(GameObject) && factories.TryGetValue(key, out build))
			{
				bool loading = World.Loading;
				World.Loading = true;
				GameObject g = build();
				World.Loading = loading;
				World.MakeAsset(g);
				return g;
			}
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject))
			{
				var g = new GameObject(name);
				World.MakeAsset(g);
				return g;
			}
			var a = (Object)Activator.CreateInstance(type);
			a.name = name;
			return a;
		}
		public static T[] LoadAll<T>(string folder) where T : Object
		{
			string prefix = Key(folder) + "/";
			return factories.Keys.Where(k => k.StartsWith(prefix) && k.IndexOf('/', prefix.Length) < 0).OrderBy(k => k)
				.Select(k => Load(k, typeof(T))).OfType<T>().ToArray();
		}
	}
}
