// Stand-in for Unity 4.6's player loop: the scene's objects, Awake/OnEnable/Start/Update/LateUpdate/OnGUI,
// coroutines, trigger messages, the destroy queue, and Instantiate's copying (Cloner). `World` itself is not
// Unity's: it is the handle the host uses to load the scene and step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal object waitFor;
		internal float resumeAt;
		internal int resumeFrame;
	}
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public static class World
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Frames per second of game time that Step advances.</summary>
		public static int FrameRate = 30;
		/// <summary>While loading, Awake/OnEnable wait for EndLoad, as in a scene load.</summary>
		public static bool Loading;
		/// <summary>Every exception a game script threw (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static int frameCount;

		public static IEnumerable<GameObject> SceneObjects { get { return scene.ToList(); } }

		/// <summary>Empties the world: no objects, time 0, no input, no registered assets.</summary>
		public static void Clear()
		{
			foreach (GameObject g in scene) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			scene.Clear(); coroutines.Clear(); toStart.Clear(); destroyQueue.Clear(); touching.Clear(); Errors.Clear();
			frameCount = 0; Loading = false;
			Time.Reset(); Input.Reset(); Resources.Clear(); Application.Reset();
		}

		public static void BeginLoad() { Loading = true; }
		public static void EndLoad()
		{
			Loading = false;
			foreach (GameObject g in scene.ToList()) if (g.activeInHierarchy) Wake(g, false);
		}

		internal static void Register(GameObject g) { scene.Add(g); }
		/// <summary>Takes an object and its children out of the scene: a prefab or asset.</summary>
		public static void MakeAsset(GameObject g)
		{
			foreach (Transform t in g.transform.SelfAndDescendants()) { t.gameObject.isAsset = true; scene.Remove(t.gameObject); }
		}

		static bool Live(GameObject g) { return !Loading && !g.isAsset && !g.destroyed; }

		internal static void Added(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null && Live(c.gameObject) && c.gameObject.activeInHierarchy) { Awake(b); OnEnable(b); }
		}
		internal static void Activate(GameObject g) { if (Live(g)) Wake(g, true); }
		static void Wake(GameObject g, bool enable)
		{
			var list = g.transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in list) { Awake(b); OnEnable(b); }
		}
		internal static void Enabled(Behaviour b)
		{
			var m = b as MonoBehaviour;
			if (m != null && Live(b.gameObject) && b.gameObject.activeInHierarchy && m.awoken) Call(m, "OnEnable");
		}
		/// <summary>
		/// Only the coroutines of the object and its children are stopped. No OnDisable is sent,
		/// unlike Unity, which calls OnDisable on each enabled script that becomes inactive.
		/// </summary>
		internal static void Deactivated(GameObject g)
		{
			var gone = new HashSet<GameObject>(g.transform.SelfAndDescendants().Select(t => t.gameObject));
			coroutines.RemoveAll(c => gone.Contains(c.owner.gameObject));
		}
		static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			toStart.Add(b);
			Call(b, "Awake");
		}
		static void OnEnable(MonoBehaviour b) { if (b.isEnabled) Call(b, "OnEnable"); }

		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = (type, name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Sends a message as Unity does: to the method of that name, if the script has one; errors are logged.</summary>
		public static void Call(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), message);
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, message);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}
		static void Report(Exception e)
		{
			Errors.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			if (!owner.gameObject.activeInHierarchy || routine == null) { c.done = true; return c; }
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && (name == null || c.name == name))) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}
		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { c.done = true; coroutines.Remove(c); return; }
			object y = c.routine.Current;
			c.waitFor = y;
			c.resumeFrame = frameCount + 1;
			var w = y as WaitForSeconds;
			if (w != null) c.resumeAt = Time.time + w.seconds;
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				bool ready;
				if (c.waitFor is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (c.waitFor is WaitForSeconds) ready = Time.time > c.resumeAt + 0.001f;  // the first frame after the end: Unity's uneven frames always run over
				else if (c.waitFor is Coroutine) ready = ((Coroutine)c.waitFor).done;
				else ready = frameCount >= c.resumeFrame;
				if (ready) Advance(c);
			}
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			var g = obj as GameObject ?? (obj as Component)?.gameObject;
			if (g != null && g.isAsset) return;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}
		/// <summary>
		/// No OnDisable or OnDestroy is sent to the scripts being destroyed, unlike Unity, which
		/// calls both before it removes a component or object.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var g = obj as GameObject;
			if (g == null)
			{
				var c = (Component)obj;
				if (c is Transform) return;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				coroutines.RemoveAll(x => x.owner == (object)c);
				return;
			}
			g.transform.SetParent(null, true);
			foreach (Transform t in g.transform.SelfAndDescendants().ToList())
			{
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				scene.Remove(t.gameObject);
			}
			coroutines.RemoveAll(x => x.owner.destroyed);
		}

		/// <summary>One frame, in Unity's order.</summary>
		public static void Step()
		{
			frameCount++;
			Time.Advance(1f / FrameRate);
			StartPending();
			// Each frame sends Update, LateUpdate and OnGUI once but never FixedUpdate, unlike
			// Unity, which also calls FixedUpdate on its own fixed timestep.
			var live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			Each(live, "Update");
			RunCoroutines(false);
			Each(live, "LateUpdate");
			StartPending();
			Triggers();
			Each(live, "OnGUI");
			RunCoroutines(true);
			foreach (var d in destroyQueue.Where(d => d.Value <= Time.time).ToList()) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
		}
		/// <summary>Start, once, for the scripts that have not had it: before their first Update or physics step.</summary>
		static void StartPending()
		{
			foreach (MonoBehaviour b in toStart.ToList())
			{
				if (b.destroyed) toStart.Remove(b);
				else if (b.isEnabled && b.gameObject.activeInHierarchy) { toStart.Remove(b); b.started = true; Call(b, "Start"); }
			}
		}
		static void Each(List<MonoBehaviour> live, string message)
		{
			foreach (MonoBehaviour b in live)
				if (b.started && b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
		}
		/// <summary>Steps frames for that many seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * FrameRate);
			for (int i = 0; i < frames && !Application.quitting; i++) Step();
		}

		static void Triggers()
		{
			var cols = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
				.Where(c => c.enabled && !c.destroyed).ToList();
			Push(cols);
			var bounds = cols.Select(c => c.bounds).ToList();
			var now = new HashSet<(Collider, Collider)>();
			// A trigger is paired with any enabled collider on another object whose bounds overlap
			// it, and neither needs a Rigidbody. Unity sends trigger messages only when at least
			// one of the two has a Rigidbody.
			for (int i = 0; i < cols.Count; i++)
				if (cols[i].isTrigger)
					for (int j = 0; j < cols.Count; j++)
						if (j != i && (!cols[j].isTrigger || j > i) && cols[i].gameObject != cols[j].gameObject && bounds[i].Intersects(bounds[j]))
							now.Add((cols[i], cols[j]));
			foreach (var p in now) Touch(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching.Where(p => !now.Contains(p))) Touch(p, "OnTriggerExit");
			touching = now;
		}
		/// <summary>The one push of the stand-in's physics: a body (a non-kinematic Rigidbody) that a solid collider runs
		/// into is moved out of its way, along the flat axis it is least deep in.</summary>
		static void Push(List<Collider> cols)
		{
			foreach (Collider body in cols.Where(c => !c.isTrigger && c.rigidbody != null && !c.rigidbody.isKinematic))
				foreach (Collider mover in cols.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
				{
					Bounds b = body.bounds, m = mover.bounds;
					if (!b.Intersects(m)) continue;
					Vector3 d = b.center - m.center, depth = b.extents + m.extents - new Vector3(Math.Abs(d.x), 0, Math.Abs(d.z));
					body.transform.position += depth.x < depth.z ? new Vector3(Math.Sign(d.x) * depth.x, 0, 0) : new Vector3(0, 0, Math.Sign(d.z) * depth.z);
				}
		}
		static void Touch((Collider a, Collider b) p, string message)
		{
			Send(p.a, p.b, message);
			Send(p.b, p.a, message);
		}
		static void Send(Collider to, Collider other, string message)
		{
			if (!to || !other || !to.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) if (!b.destroyed) Call(b, message, other);
		}
	}

	/// <summary>Instantiate: copies a hierarchy with its components and their serialized fields.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			bool loading = World.Loading;
			World.Loading = true;
			GameObject copy = CopyTree(srcGo.transform, map);
			World.Loading = loading;
			foreach (var pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			copy.name = srcGo.name + "(Clone)";
			copy.transform.position = position ?? srcGo.transform.position;
			copy.transform.rotation = rotation ?? srcGo.transform.rotation;
			if (copy.activeInHierarchy) World.Activate(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(Transform src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name);
			map[src.gameObject] = g;
			g.tag = src.gameObject.tag; g.layer = src.gameObject.layer;
			if (!src.gameObject.activeSelf) g.SetActive(false);
			var rt = src as RectTransform;
			if (rt != null) { var n = g.AddComponent<RectTransform>(); n.anchoredPosition = rt.anchoredPosition; n.sizeDelta = rt.sizeDelta; }
			map[src] = g.transform;
			g.transform.localPosition = src.localPosition; g.transform.localRotation = src.localRotation; g.transform.localScale = src.localScale;
			foreach (Component c in src.gameObject.components)
				if (!(c is Transform) && !c.destroyed)
				{
					var n = (Component)Activator.CreateInstance(c.GetType(), true);
					g.Attach(n);
					map[c] = n;
				}
			foreach (Transform child in src.children)
				CopyTree(child, map).transform.SetParent(g.transform, false);
			return g;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			bool own = src.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// For game scripts only public, writable fields that are not marked
					// NonSerialized are copied. Unity also copies private fields marked
					// SerializeField, which this stub skips.
					if (!own && (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || !f.IsPublic)) continue;
					f.SetValue(dst, Copy(f.GetValue(src), map));
				}
			var b = src as Behaviour;
			if (b != null) ((Behaviour)dst).isEnabled = b.isEnabled;
		}

		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			var arr = v as Array;
			if (arr != null)
			{
				var n = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) n.SetValue(Copy(arr.GetValue(i), map), i);
				return n;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(Copy(e, map));
				return n;
			}
			// A dictionary is copied with its entries, unlike Unity. Unity does not serialize
			// dictionaries, so in Unity the clone keeps whatever its field initializer gives it.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>)) return Activator.CreateInstance(t, v);
			return v;
		}
	}
}
