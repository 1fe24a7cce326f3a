// Stand-in for the Unity 4 engine (UnityEngine): the host's side of the engine. The host registers scene and prefab
// builders, runs one frame at a time and delivers trigger and collision messages; this class does what the engine's
// player loop does: wakes, starts and updates behaviours, runs invokes and coroutines, destroys and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		class Invocation { public MonoBehaviour target; public string method; public float due; }
		class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object waitFor; public float resumeAt; public bool done; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Behaviour> waking = new List<Behaviour>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly HashSet<string> reported = new HashSet<string>();
		static int building;
		static string pendingLevel;
		internal static bool BuildingAsset;

		internal static string loadedLevelName { get; private set; }

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
		public static void RegisterPrefab(string path, Func<GameObject> builder) { prefabBuilders[path] = builder; }

		/// <summary>Forgets every object, invoke, coroutine, pending load and reported exception; registrations stay.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); waking.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); loads.Clear();
			prefabs.Clear(); reported.Clear();
			pendingLevel = null;
			loadedLevelName = null;
			Time.time = 0; Time.deltaTime = 0;
			Input.Clear();
		}

		/// <summary>The active scene objects, in the order they were made.</summary>
		public static List<GameObject> SceneObjects()
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in objects)
				if (!go.isAsset && !go.destroyed) found.Add(go);
			return found;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		// Awake and OnEnable wait while a scene or prefab builder, or a clone, is being put together.
		internal static void Added(Behaviour b)
		{
			behaviours.Add(b);
			if (b.gameObject.isAsset) return;
			if (building > 0) waking.Add(b);
			else Wake(b);
		}

		static void Wake(Behaviour b)
		{
			if (b.destroyed || b.awoken || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabled && !b.destroyed) Call(b, "OnEnable", null);
		}

		static void Build(Action builder)
		{
			building++;
			try { builder(); }
			finally
			{
				if (--building == 0)
				{
					List<Behaviour> batch = new List<Behaviour>(waking);
					waking.Clear();
					foreach (Behaviour b in batch) Wake(b);
				}
			}
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.isAsset) return;
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (nowActive)
				{
					if (!b.awoken) { if (building == 0) Wake(b); }
					else if (b.enabled) Call(b, "OnEnable", null);
				}
				else if (b.awoken && b.enabled) Call(b, "OnDisable", null);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
		}

		/// <summary>Calls a message method by name, private ones too; returns what it returns, or null when there is none.</summary>
		internal static object Call(Behaviour target, string name, object argument)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + name + (argument == null ? "" : "/" + argument.GetType().Name);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				method = null;
				for (Type t = type; t != null && method == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						ParameterInfo[] ps = m.GetParameters();
						if (m.Name != name || ps.Length > 1) continue;
						if (ps.Length == 0 || (argument != null && (ps[0].ParameterType.IsInstanceOfType(argument) || Convertible(argument, ps[0].ParameterType))) || ps[0].IsOptional) { method = m; if (ps.Length == (argument == null ? 0 : 1)) break; }
					}
				methods[key] = method;
			}
			if (method == null) return null;
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = parameters.Length == 0 ? null : new object[] { argument == null ? parameters[0].DefaultValue : Convertible(argument, parameters[0].ParameterType) ? Convert.ChangeType(argument, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : argument };
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				// As in the engine, a script's exception is logged and the frame goes on; each distinct one is shown once.
				string report = type.Name + "." + name + ": " + e.InnerException;
				if (reported.Add(report)) Console.Error.WriteLine(report);
				return null;
			}
		}

		// A message argument given as text or another number is converted to the method's number or text parameter.
		static bool Convertible(object argument, Type type)
		{
			return argument is IConvertible && (type.IsPrimitive || type == typeof(string)) && !type.IsInstanceOfType(argument);
		}

		/// <summary>Runs one frame of the given length.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			// No FixedUpdate is ever called here, while Unity's loop also calls FixedUpdate on its
			// own fixed time step.
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b) && !b.started)
				{
					b.started = true;
					object r = Call(b, "Start", null);
					if (r is IEnumerator) StartCoroutine((MonoBehaviour)b, (IEnumerator)r);
				}
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b) && b.started) Call(b, "Update", null);
			foreach (Invocation i in invokes.ToArray())
				if (i.due <= Time.time + 1e-4f)
				{
					invokes.Remove(i);
					if (!i.target.destroyed) Call(i.target, i.method, null);
				}
			foreach (Routine r in routines.ToArray()) Step(r);
			routines.RemoveAll(r => r.done);
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b) && b.started) Call(b, "LateUpdate", null);
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b) && b.started && b.gameObject.renderer != null && b.gameObject.renderer.enabled) Call(b, "OnWillRenderObject", null);
			// OnGUI runs once per frame here, while Unity calls it several times per frame, once
			// for each GUI event such as layout and repaint.
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b) && b.started) Call(b, "OnGUI", null);
			EndFrame();
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.awoken && b.enabled && !b.gameObject.isAsset && b.gameObject.activeInHierarchy; }

		static void EndFrame()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time + 1e-4f) { doomed.Remove(d); DestroyNow(d.Key); }
			foreach (AsyncOperation op in loads.ToArray())
			{
				// Each frame adds 0.3 to progress, capped at 0.9 (0.3, 0.6, 0.9), and the level is
				// built at the end of the fourth frame after the call, while Unity's timing and
				// progress follow the real loading work.
				op.progress = Mathf.Min(op.progress + 0.3f, 0.9f);
				if (++op.frames >= 4)
				{
					loads.Remove(op);
					LoadNow(op.level, op.additive);
					op.progress = 1f;
					op.isDone = true;
				}
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadNow(level, false);
			}
			Input.EndFrame();
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }
		internal static AsyncOperation LoadLevelAsync(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation { level = name, additive = additive };
			loads.Add(op);
			return op;
		}

		static void LoadNow(string name, bool additive)
		{
			if (!additive)
				foreach (GameObject go in SceneObjects())
					if (!go.transform.root.gameObject.keptOnLoad) DestroyNow(go);
			loadedLevelName = name;
			Action builder;
			if (scenes.TryGetValue(name, out builder)) Build(builder);
			else Debug.Log("Application.LoadLevel: no scene named " + name);
		}

		internal static GameObject LoadPrefab(string path)
		{
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab) && prefab != null) return prefab;
			Func<GameObject> builder;
			if (!prefabBuilders.TryGetValue(path, out builder)) return null;
			BuildingAsset = true;
			try { prefab = builder(); }
			finally { BuildingAsset = false; }
			prefabs[path] = prefab;
			return prefab;
		}

		/// <summary>Delivers OnTriggerEnter (or OnTriggerExit) to both objects, and to the objects of their rigidbodies.</summary>
		public static void Trigger(GameObject a, GameObject b, bool enter)
		{
			string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
			Deliver(a, message, b.GetComponent<Collider>());
			Deliver(b, message, a.GetComponent<Collider>());
		}

		/// <summary>Delivers OnCollisionEnter to both objects, and to the objects of their rigidbodies.</summary>
		public static void Collide(GameObject a, GameObject b)
		{
			Deliver(a, "OnCollisionEnter", new Collision(b.GetComponent<Collider>()));
			Deliver(b, "OnCollisionEnter", new Collision(a.GetComponent<Collider>()));
		}

		static void Deliver(GameObject go, string message, object argument)
		{
			go.SendMessage(message, argument);
			Collider own = go.GetComponent<Collider>();
			Rigidbody body = own == null ? null : own.attachedRigidbody;
			if (body != null && body.gameObject != go) body.gameObject.SendMessage(message, argument);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + delay });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner };
			r.stack.Push(routine);
			Advance(r);
			if (!r.done) routines.Add(r);
			return new Coroutine(r);
		}
		internal static bool Finished(object routine) { return ((Routine)routine).done; }

		static void Step(Routine r)
		{
			if (r.done) return;
			if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { r.done = true; return; }
			if (r.waitFor is WaitForSeconds && Time.time + 1e-4f < r.resumeAt) return;
			if (r.waitFor is AsyncOperation && !((AsyncOperation)r.waitFor).isDone) return;
			if (r.waitFor is WWW && !((WWW)r.waitFor).isDone) return;
			if (r.waitFor is Coroutine && !((Coroutine)r.waitFor).done) return;
			Advance(r);
		}

		static void Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				if (!top.MoveNext()) { r.stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator) { r.stack.Push((IEnumerator)current); continue; }
				r.waitFor = current;
				if (current is WaitForSeconds) r.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
				return;
			}
			r.done = true;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (!ReferenceEquals(obj, null)) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is Transform) return;
				Gone(c);
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			bool wasActive = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray()) if (wasActive) Gone(c); else c.destroyed = true;
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		static void Gone(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.awoken && !b.gameObject.isAsset)
			{
				if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
				Call(b, "OnDestroy", null);
			}
			c.destroyed = true;
			if (b != null) behaviours.Remove(b);
		}

		// Instantiate: copies the whole object tree with its components; fields that point inside the tree point at the
		// copies. Arrays and lists are copied; events and delegates are not.
		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			bool asset = BuildingAsset;
			BuildingAsset = false;
			building++;
			try
			{
				copy = CopyTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			finally
			{
				BuildingAsset = asset;
				building--;
				Build(() => { });
			}
			return original is GameObject ? (Object)copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			if (!source.activeSelf) copy.SetActive(false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			Transform t = copy.transform;
			if (parent != null) { t.parent = parent; }
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component made = (Component)Activator.CreateInstance(c.GetType());
					made.owner = copy;
					copy.components.Add(made);
					map[c] = made;
				}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, t, map);
			foreach (Component c in copy.components)
				if (c is Behaviour) Added((Behaviour)c);
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every field is copied here, private and non-serialized ones too, and other
					// plain objects are shared by reference, while Unity's Instantiate copies only
					// serialized fields and gives values of serializable classes their own copies.
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.Name == "awoken" || f.Name == "started") continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			return value;
		}
	}

	public sealed class Coroutine
	{
		readonly object routine;
		internal Coroutine(object routine) { this.routine = routine; }
		internal bool done { get { return EngineHost.Finished(routine); } }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		internal bool additive;
		internal int frames;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android }
	public enum SystemLanguage { Chinese, English }

	public static class Application
	{
		/// <summary>
		/// Fixed here until the host sets it, while Unity reports the platform it actually runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName { get { return EngineHost.loadedLevelName; } }
		public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.LoadLevelAsync(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return EngineHost.LoadLevelAsync(name, true); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		/// <summary>
		/// Only logs here, while Unity quits the running player.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class Resources
	{
		/// <summary>
		/// Only paths registered with RegisterPrefab give anything here, and what they give is a
		/// built GameObject, while Unity's Resources.Load returns assets of any type found under a
		/// Resources folder.
		/// </summary>
		public static Object Load(string path) { return EngineHost.LoadPrefab(path); }
	}

	public static class Screen
	{
		public static int width = 800;
		/// <summary>
		/// Fixed here until the host sets them, while Unity reports the size of the actual screen
		/// or window.
		/// </summary>
		public static int height = 480;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Handheld
	{
		/// <summary>
		/// Only logs here, while Unity vibrates the device.
		/// </summary>
		public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept only in memory for this process here, while Unity's PlayerPrefs are written to
		/// storage and outlive the run.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>What is kept, for the host to show.</summary>
		public static IDictionary<string, object> All { get { return values; } }
	}
}
