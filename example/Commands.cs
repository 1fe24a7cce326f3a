// The player's typed commands: each gives the engine stand-in the input, frames or messages that a person or the
// physics would, or prints what the scene shows.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Commands
{
	/// <summary>
	/// Seconds per simulated frame; run turns its seconds into a count of these, and each frame it
	/// runs gets this same delta.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	/// <summary>
	/// Carries out one command line and returns the text to print, or an empty string when the
	/// command only acts.
	/// </summary>
	public static string Run(string line)
	{
		// Repeated spaces are dropped, so they do not shift the arguments; an empty line leaves w
		// empty, and w[0] then throws, which the catch returns as its message.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
				// Seconds become whole frames: run 2 gives 2 / (1/30) = 60 frames, and a zero or
				// negative time runs none.
				case "run": for (int i = (int)Math.Round(Number(w[1]) / FrameTime); i > 0; i--) EngineHost.Frame(FrameTime); return "";
				// Press and release happen with no frame between them; hold, run and release keep
				// a control down across frames.
				case "tap": Press(w[1]); Release(w[1]); return "";
				case "hold": Press(w[1]); return "";
				case "release": Release(w[1]); return "";
				case "key": Input.PressKey(Key(w[1])); return "";
				case "keyup": Input.ReleaseKey(Key(w[1])); return "";
				case "axis": Input.SetAxis("Horizontal", Number(w[1])); return "";
				case "tilt": Input.acceleration.x = Number(w[1]); return "";
				case "touch": Input.TouchAt(Number(w[1]), Number(w[2])); return "";
				case "lift": Input.Lift(); return "";
				// Everything after the word gui, inner spaces included, names the held button; gui
				// alone clears it to null.
				case "gui": GUI.heldButton = w.Length > 1 ? line.Substring(4).Trim() : null; return "";
				case "place":
					Transform t = Find(w[1]).transform;
					t.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
					// The optional fifth number is a yaw in degrees and replaces the whole
					// rotation, dropping any pitch or roll.
					if (w.Length > 5) t.rotation = Quaternion.Euler(0, Number(w[5]), 0);
					return "";
				// Each name is first turned into the object that holds its collider.
				case "enter": EngineHost.Trigger(ColliderOf(w[1]), ColliderOf(w[2]), true); return "";
				case "leave": EngineHost.Trigger(ColliderOf(w[1]), ColliderOf(w[2]), false); return "";
				case "hit": EngineHost.Collide(ColliderOf(w[1]), ColliderOf(w[2])); return "";
				case "send": Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null); return "";
				// The rest of the line is used rather than w[1], so a name with spaces can be
				// shown.
				case "show": return Show(Find(line.Substring(4).Trim()));
				// Only root objects start the walk; Tree goes down from each of them.
				case "list": return string.Join("\n", EngineHost.SceneObjects().Where(g => g.transform.parent == null).SelectMany(g => Tree(g.transform, "")));
				case "prefs": return string.Join("\n", PlayerPrefs.All.OrderBy(p => p.Key).Select(p => p.Key + " = " + p.Value));
				case "level": return "scene " + Application.loadedLevelName + ", level " + GameData.currentLevel + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture);
				case "platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1]); return "";
				default: return "unknown command: " + w[0];
			}
		}
		catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is MissingObject)
		{
			// Only these kinds of error come back as text; any other exception leaves Run.
			return e.Message;
		}
	}

	class MissingObject : Exception { public MissingObject(string name) : base("no active object named " + name) { } }

	/// <summary>
	/// The invariant culture parses 0.5 the same on every machine; 0,5 fails with FormatException.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name); }
	static System.Collections.Generic.IEnumerable<string> Tree(Transform t, string indent)
	{
		// An inactive object yields nothing, so its whole subtree is left out.
		if (!t.gameObject.activeInHierarchy) return new string[0];
		return new[] { indent + t.name }.Concat(t.Cast<Transform>().SelectMany(child => Tree(child, indent + "  ")));
	}

	static GameObject Find(string name)
	{
		// GameObject.Find returns only active objects, so an inactive one is reported missing,
		// just like an absent one.
		GameObject go = GameObject.Find(name);
		if (go == null) throw new MissingObject(name);
		return go;
	}

	// The object that holds the named object's collider: its own, or the first one below it.
	static GameObject ColliderOf(string name)
	{
		GameObject go = Find(name);
		Collider c = go.GetComponent<Collider>() ?? go.GetComponentInChildren<Collider>();
		return c == null ? go : c.gameObject;
	}

	// A UI item, button or toggle gets the press; an object with none gets the "OnClick" message.
	static void Press(string name)
	{
		GameObject go = Find(name);
		// A UI item wins over a button on the same object; an object with neither gets nothing
		// here, because only Release sends OnClick.
		if (go.GetComponent<tk2dUIItem>() != null) go.GetComponent<tk2dUIItem>().Press();
		else if (go.GetComponent<tk2dButton>() != null) go.GetComponent<tk2dButton>().Press();
	}

	static void Release(string name)
	{
		GameObject go = Find(name);
		if (go.GetComponent<tk2dUIItem>() != null) go.GetComponent<tk2dUIItem>().Release();
		else if (go.GetComponent<tk2dButton>() != null) go.GetComponent<tk2dButton>().Release();
		else go.SendMessage("OnClick");
	}

	static string Show(GameObject go)
	{
		Transform t = go.transform;
		StringBuilder text = new StringBuilder(go.name + ": active " + go.activeInHierarchy + ", position " + t.position + ", scale " + t.localScale);
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform) continue;
			text.Append("\n  " + c.GetType().Name + ":");
			Type type = c.GetType();
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) text.Append(" " + f.Name + "=" + Text(f.GetValue(c)) + ";");
			// Properties are listed when the component's own type declares them, or when a base
			// class outside UnityEngine does.
			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
				if (p.CanRead && p.GetIndexParameters().Length == 0 && (p.DeclaringType == type || p.DeclaringType.Namespace != "UnityEngine")) text.Append(" " + p.Name + "=" + Text(p.GetValue(c)) + ";");
		}
		return text.ToString();
	}

	static string Text(object value)
	{
		// Unity's overloaded == treats a destroyed object as null, so it prints null.
		if (value is UnityEngine.Object) return (UnityEngine.Object)value == null ? "null" : ((UnityEngine.Object)value).name;
		if (value is string || value == null) return value == null ? "null" : "\"" + value + "\"";
		// Strings are handled above, though they are IEnumerable too; other collections print
		// their items recursively, so an int array holding 1 and 2 prints as [1, 2].
		if (value is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Text)) + "]";
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
