// The typed commands: what a player (keys, clicks) or a UI widget (button call, slider value) does, plus
// waiting and looking at the scene. Tests drive the game through this same class.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each command line is split into words and dispatched on the first word. Commands that change
/// input or game state then call World.Step once, so the game sees the change before the next line
/// runs.
/// </summary>
public class Commands
{
	/// <summary>
	/// Receives help, listings and error messages. Failing commands are reported here rather than
	/// thrown to the caller.
	/// </summary>
	readonly TextWriter output;
	public Commands(TextWriter output) { this.output = output; }

	const string Help = @"commands:
  key K               press and release a key (KeyCode name: Escape, G, Alpha1, LeftControl...)
  hold K / release K  hold a key down / let it go
  click B X Z         click mouse button B (0 left, 1 right, 2 middle) at world point X,Z
  point X Z           move the pointer over world point X,Z
  call OBJ COMP METHOD [ARGS...]   call a public method (what a UI button does)
  set OBJ COMP FIELD VALUE         set a field or property (what a slider or toggle does)
  wait SECONDS        let the game run
  show OBJ [COMP]     an object's position, active state and its components' public fields
  tag TAG             list the active objects with that tag
  seed N              seed the random numbers
  (names with spaces go in double quotes: show ""Main Camera"")
  quit";

	/// <summary>Runs one command line; false when the session should end.</summary>
	public bool Run(string line)
	{
		// a name with spaces ("Main Camera") goes in double quotes
		string[] words = Regex.Matches(line.Trim(), "\"[^\"]*\"|\\S+").Cast<Match>().Select(m => m.Value.Trim('"')).ToArray();
		// Blank lines and lines starting with # are skipped but keep the session going.
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		try
		{
			switch (words[0].ToLowerInvariant())
			{
				case "help": output.WriteLine(Help); break;
				case "quit": case "exit": return false;
				case "wait": World.Run(Number(words[1])); break;
				case "seed": UnityEngine.Random.InitState(int.Parse(words[1])); break;
				case "key": Press(Key(words[1])); break;
				// A held key stays down across later commands until a matching release; the single
				// step lets the game observe the change.
				case "hold": Input.SetKey(Key(words[1]), true); World.Step(); break;
				case "release": Input.SetKey(Key(words[1]), false); World.Step(); break;
				case "point": Point(Number(words[1]), Number(words[2])); World.Step(); break;
				// words[1] is an offset from Mouse0, so "click 1 3 -2" points at (3, 0, -2) and
				// then presses Mouse1. Pointing comes first so the press lands over that point.
				case "click": Point(Number(words[2]), Number(words[3])); Press(KeyCode.Mouse0 + int.Parse(words[1])); break;
				case "call": Call(words); break;
				case "set": Set(words); break;
				case "show": Show(words[1], words.Length > 2 ? words[2] : null); break;
				case "tag":
					foreach (GameObject g in GameObject.FindGameObjectsWithTag(words[1])) output.WriteLine(g.name + " at " + g.transform.position);
					break;
				default: output.WriteLine("unknown command '" + words[0] + "' (type help)"); break;
			}
		}
		catch (CommandError e) { output.WriteLine(e.Message); }
		catch (IndexOutOfRangeException) { output.WriteLine("missing arguments for '" + words[0] + "' (type help)"); }
		catch (FormatException e) { output.WriteLine("bad value: " + e.Message); }
		// A command that runs fine still ends the session once Application.quitting is set.
		return !Application.quitting;
	}

	/// <summary>
	/// Carries a message meant for the user; Run prints it without a stack trace.
	/// </summary>
	class CommandError : Exception { public CommandError(string m) : base(m) { } }

	/// <summary>
	/// Invariant culture, so "1.5" parses the same whatever the machine's locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static KeyCode Key(string name)
	{
		KeyCode k;
		// Matching ignores case, so "escape" and "Escape" both work.
		if (!Enum.TryParse(name, true, out k)) throw new CommandError("no key named '" + name + "'");
		return k;
	}

	/// <summary>
	/// Two steps pass per press: one with the key down, the next with it up.
	/// </summary>
	static void Press(KeyCode k)
	{
		Input.SetKey(k, true);
		World.Step();
		Input.SetKey(k, false);
		World.Step();
	}

	static void Point(float x, float z)
	{
		Camera cam = Camera.main;
		if (cam == null) throw new CommandError("no main camera to click through");
		// Projects the ground point at height 0 through the main camera into screen coordinates.
		Input.SetMousePosition(cam.WorldToScreenPoint(new Vector3(x, 0f, z)));
	}

	/// <summary>A scene object by name (or parent/child path), active ones first, as the game names them.</summary>
	public static GameObject Find(string name)
	{
		string[] path = name.Split('/');
		// An inactive object is chosen only when no active one has that name.
		GameObject g = World.SceneObjects.Where(o => o.name == path[0]).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
		if (g == null) throw new CommandError("no object named '" + path[0] + "' in the scene");
		if (path.Length == 1) return g;
		// The rest of the path is joined again for Transform.Find, so "A/B/C" looks for child B/C
		// under A.
		Transform t = g.transform.Find(string.Join("/", path.Skip(1)));
		if (t == null) throw new CommandError("'" + path[0] + "' has no child '" + string.Join("/", path.Skip(1)) + "'");
		return t.gameObject;
	}

	static Component Comp(string obj, string comp)
	{
		GameObject g = Find(obj);
		// Compared by the short type name; the first component of that type wins.
		Component c = g.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == comp);
		if (c == null) throw new CommandError("'" + obj + "' has no component " + comp);
		return c;
	}

	void Call(string[] words)
	{
		Component c = Comp(words[1], words[2]);
		// Arguments are the words after "call OBJ COMP METHOD". Overloads are told apart only by
		// how many parameters they take, and the first match is used.
		int n = words.Length - 4;
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
			.FirstOrDefault(x => x.Name == words[3] && x.GetParameters().Length == n);
		if (m == null) throw new CommandError(words[2] + " has no public method " + words[3] + " taking " + n + " arguments");
		object[] args = m.GetParameters().Select((p, i) => Parse(words[4 + i], p.ParameterType)).ToArray();
		try
		{
			object r = m.Invoke(c, args);
			// A method returning IEnumerator is started as a coroutine on that component, so its
			// body runs over later steps.
			if (r is IEnumerator) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
		}
		catch (TargetInvocationException e)
		{
			// Errors thrown inside the called method are recorded in World.Errors and printed, and
			// the world still steps afterwards.
			World.Errors.Add(e.InnerException);
			output.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
		}
		World.Step();
	}

	void Set(string[] words)
	{
		Component c = Comp(words[1], words[2]);
		// The value words are joined again with single spaces, so a string value may contain
		// spaces.
		string value = string.Join(" ", words.Skip(4));
		FieldInfo f = c.GetType().GetField(words[3], BindingFlags.Instance | BindingFlags.Public);
		PropertyInfo p = c.GetType().GetProperty(words[3], BindingFlags.Instance | BindingFlags.Public);
		// A field takes precedence over a property of the same name. A property without a setter
		// falls through to the error.
		if (f != null) f.SetValue(c, Parse(value, f.FieldType));
		else if (p != null && p.CanWrite) p.SetValue(c, Parse(value, p.PropertyType));
		else throw new CommandError(words[2] + " has no public field " + words[3]);
		World.Step();
	}

	static object Parse(string s, Type t)
	{
		if (t == typeof(string)) return s;
		if (t == typeof(bool)) return bool.Parse(s);
		if (t == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
		if (t == typeof(float)) return Number(s);
		if (t.IsEnum)
		{
			object e;
			if (!Enum.TryParse(t, s, true, out e)) throw new CommandError("no value named '" + s + "' in " + t.Name);
			return e;
		}
		if (t == typeof(Vector3))
		{
			// Written as "x,y,z" with no spaces. Fewer than three parts are reported as missing
			// arguments.
			float[] v = s.Split(',').Select(Number).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		if (typeof(GameObject) == t) return Find(s);
		throw new CommandError("can't type a value of " + t.Name);
	}

	void Show(string obj, string comp)
	{
		GameObject g = Find(obj);
		output.WriteLine(g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", tag " + g.tag + ", at " + g.transform.position);
		foreach (Component c in g.GetComponents<Component>())
		{
			// With no component named, every component except Transform is listed, since the
			// position is already printed. With a name, only components of that exact type are
			// listed.
			if (comp == null ? c is Transform : c.GetType().Name != comp) continue;
			output.WriteLine("  " + c.GetType().Name + (c is Behaviour && !((Behaviour)c).enabled ? " (disabled)" : ""));
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public))
			{
				object v;
				// Fields are always listed. Properties are listed only when declared in Unity's
				// engine assembly, take no index, and are not declared on Component or Object.
				if (m is FieldInfo) v = ((FieldInfo)m).GetValue(c);
				else if (m is PropertyInfo && m.DeclaringType.Assembly == typeof(GameObject).Assembly && ((PropertyInfo)m).GetIndexParameters().Length == 0
					&& m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object)) v = ((PropertyInfo)m).GetValue(c);
				else continue;
				output.WriteLine("    " + m.Name + " = " + Describe(v));
			}
		}
	}

	static string Describe(object v)
	{
		// A destroyed Unity object compares equal to null, so it prints as "null" instead of
		// failing when its name is read.
		if (v == null || (v is UnityEngine.Object && !(UnityEngine.Object)v)) return "null";
		// Order matters: Text before Behaviour, Behaviour before Object, string and IDictionary
		// before IEnumerable.
		if (v is Text) return "'" + ((Text)v).name + "' \"" + ((Text)v).text + "\"" + (((Text)v).enabled ? " (on)" : " (off)");
		if (v is Behaviour) return "'" + ((Behaviour)v).name + "'" + (((Behaviour)v).enabled ? " (on)" : " (off)");
		if (v is UnityEngine.Object) return "'" + ((UnityEngine.Object)v).name + "'";
		if (v is string) return "\"" + v + "\"";
		if (v is IDictionary) return "{" + string.Join(", ", ((IDictionary)v).Keys.Cast<object>().Select(k => k + ": " + ((IDictionary)v)[k])) + "}";
		if (v is IEnumerable)
		{
			var items = ((IEnumerable)v).Cast<object>().ToList();
			// At most 12 items are shown; a 20-item list prints 12 of them followed by ", ...
			// (20)".
			return "[" + string.Join(", ", items.Take(12).Select(Describe)) + (items.Count > 12 ? ", ... (" + items.Count + ")" : "") + "]";
		}
		// Printed as bits: a mask holding only layer 8 (value 256) prints "layers 100000000".
		if (v is LayerMask) return "layers " + Convert.ToString(((LayerMask)v).value, 2);
		// Up to three decimals with trailing zeros dropped: 2.5 prints "2.5" and 1/3 prints
		// "0.333".
		if (v is float) return ((float)v).ToString("0.###", CultureInfo.InvariantCulture);
		return Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
