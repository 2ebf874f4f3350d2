// Stand-in for the Unity engine (UnityEngine): the player loop. It keeps every live object,
// sends the lifecycle messages, runs coroutines and Invoke calls, and runs frames on a
// simulated clock with a fixed step. Host.Run(seconds) is the one call that runs frames; the
// start, tests and bars use it. Scenes are not written: before an object's Awake the wiring
// rule fills its null serialized fields as a scene would (see DESIGN.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static float frameStep = 1f / 30f;
		static readonly DateTime launch = DateTime.Now;
		internal static double clock, realClock;
		internal static float delta;
		internal static bool inFrame;
		internal static long frame;

		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly List<KeyValuePair<object, FieldInfo>> waitingSingletons = new List<KeyValuePair<object, FieldInfo>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static string pendingScene;

		/// <summary>Raised once a frame after every Update, with Time.deltaTime set (tweens run on it).</summary>
		public static event Action Tick;
		/// <summary>Raised by Reset, so that plug-ins drop what they hold.</summary>
		public static event Action Cleared;

		/// <summary>The machine's time at launch plus the simulated time elapsed.</summary>
		public static DateTime Now { get { return launch.AddSeconds(realClock); } }
		public static string activeScene = "";

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

		/// <summary>Runs frames for the given simulated seconds.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / frameStep));
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Moves the clock on without running frames, as while the game is away.</summary>
		public static void Skip(double seconds) { clock += seconds; realClock += seconds; }

		public static void Frame()
		{
			inFrame = true;
			frame++;
			delta = frameStep;
			clock += delta;
			realClock += frameStep;
			FillSingletons();
			var live = Behaviours().ToList();
			foreach (var b in live)
				if (!b.started && b.isActiveAndEnabled) { b.started = true; var r = Send(b, "Start") as IEnumerator; if (r != null) StartCoroutine((MonoBehaviour)b, r); }
			foreach (var i in invokes.ToList())
				if (i.at <= clock && invokes.Contains(i)) i.Fire();
			foreach (var b in live) if (b.started && b.isActiveAndEnabled) Send(b, "Update");
			StepCoroutines(false);
			if (Tick != null) Tick();
			foreach (var b in live) if (b.started && b.isActiveAndEnabled) Send(b, "LateUpdate");
			StepCoroutines(true);
			foreach (var d in doomed.ToList())
				if (d.Value <= clock) { doomed.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
			inFrame = false;
			if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
		}

		/// <summary>The player leaves the game (false) or comes back to it (true): focus, then pause.</summary>
		public static void Focus(bool focus)
		{
			foreach (var b in Behaviours().ToList()) Send(b, "OnApplicationFocus", focus);
			foreach (var b in Behaviours().ToList()) Send(b, "OnApplicationPause", !focus);
		}

		/// <summary>Stops the way a player quits: the game loses focus and pauses, then quits.</summary>
		public static void Quit()
		{
			Focus(false);
			foreach (var b in Behaviours().ToList()) Send(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>Destroys every object and forgets scenes and resources; Time.time starts again
		/// from 0, as in a new process, while Now goes on (tests restart the game with it).</summary>
		public static void Reset()
		{
			foreach (var go in gameObjects.ToList()) if (go.transform.parent == null) DestroyNow(go);
			gameObjects.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); waitingSingletons.Clear();
			scenes.Clear(); resources.Clear(); pendingScene = null; activeScene = ""; clock = 0;
			Camera.main = null;
			Input.Reset();
			PlayerPrefs.Reload();
			if (Cleared != null) Cleared();
		}

		internal static IEnumerable<Behaviour> Behaviours()
		{
			return gameObjects.ToArray().SelectMany(g => g.components.ToArray()).OfType<Behaviour>().Where(b => !b.destroyed);
		}

		// ---------------------------------------------------------------- messages
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static MethodInfo Message(Type type, string name)
		{
			Dictionary<string, MethodInfo> map;
			if (!messages.TryGetValue(type, out map)) messages[type] = map = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!map.TryGetValue(name, out m))
			{
				for (var t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				map[name] = m;
			}
			return m;
		}

		internal static object Send(Component c, string name, params object[] args)
		{
			var m = Message(c.GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}

		internal static void Wake(Component c)
		{
			var b = c as Behaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Wire(b);
			Send(b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (var c in go.components.ToArray())
			{
				var b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (nowActive) { if (!b.awoken) Wake(b); else if (b.enabled) Send(b, "OnEnable"); }
				else if (b.awoken)
				{
					if (b.enabled) Send(b, "OnDisable");
					if (b is MonoBehaviour) StopCoroutines((MonoBehaviour)b, x => true);
				}
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
		}

		internal static bool IsUI(Type type)
		{
			return type.Namespace != null && (type.Namespace.StartsWith("UnityEngine.UI") || type.Namespace.StartsWith("TMPro")) || type == typeof(Canvas) || type == typeof(CanvasGroup);
		}

		internal static void SwapToRect(GameObject go)
		{
			if (go.transform is RectTransform) return;
			var old = go.transform;
			var rect = new RectTransform { localPosition = old.localPosition, localScale = old.localScale, localEulerAngles = old.localEulerAngles };
			rect.gameObject = go;
			go.components[0] = rect;
			rect.parentTransform = old.parentTransform;
			if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
			foreach (var child in old.children) { child.parentTransform = rect; rect.children.Add(child); }
		}

		// ---------------------------------------------------------------- scene wiring
		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static IEnumerable<FieldInfo> Fields(Type type, Type stop)
		{
			for (var t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static FieldInfo SingletonField(Type type)
		{
			return type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(f => f.FieldType == type);
		}

		static readonly List<Type> wiring = new List<Type>();
		/// <summary>Applies the wiring rule to every behaviour of the tree now (the start does this
		/// for prefab templates, then sets what a prefab holds); it runs once per behaviour.</summary>
		public static void Wire(GameObject go)
		{
			foreach (var b in go.GetComponentsInChildren<Behaviour>(true)) Wire(b);
		}

		static void Wire(Behaviour b)
		{
			if (b.wired) return;
			b.wired = true;
			var ns = b.GetType().Namespace ?? "";
			if (ns.StartsWith("UnityEngine") || ns.StartsWith("TMPro")) return;
			WireObject(b, b.transform, typeof(MonoBehaviour));
		}

		static void WireObject(object target, Transform owner, Type stop)
		{
			wiring.Add(target.GetType());
			try
			{
				foreach (var f in Fields(target.GetType(), stop).Where(Serialized))
					if (f.GetValue(target) == null) f.SetValue(target, Filled(target, f, owner));
			}
			finally { wiring.RemoveAt(wiring.Count - 1); }
		}

		static object Filled(object target, FieldInfo f, Transform owner)
		{
			var type = f.FieldType;
			if (type == typeof(string)) return "";
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
			if (wiring.Contains(type) || type.IsAbstract || type.IsInterface) return null;
			if (typeof(Component).IsAssignableFrom(type))
			{
				var single = SingletonField(type);
				if (single != null)
				{
					var instance = single.GetValue(null);
					if (instance == null) waitingSingletons.Add(new KeyValuePair<object, FieldInfo>(target, f));
					return instance;
				}
				// Unlike Unity, where an unassigned reference stays null, a missing component is
				// made here: a new child object named after the field, holding a new component of
				// the field's type, itself wired. A Transform field gets that child's own
				// transform instead.
				var go = new GameObject(f.Name);
				go.transform.SetParent(owner, false);
				wiring.Add(type);
				try
				{
					if (typeof(Transform).IsAssignableFrom(type)) return type == typeof(RectTransform) ? go.AddComponent<RectTransform>() : go.transform;
					var c = go.AddComponent(type);
					if (c is Behaviour) Wire((Behaviour)c);
					return c;
				}
				finally { wiring.RemoveAt(wiring.Count - 1); }
			}
			if (type == typeof(GameObject))
			{
				var go = new GameObject(f.Name);
				go.transform.SetParent(owner, false);
				return go;
			}
			if (!typeof(Object).IsAssignableFrom(type) && type.IsClass && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				var value = Activator.CreateInstance(type);
				WireObject(value, owner, null);
				return value;
			}
			return null;
		}

		static void FillSingletons()
		{
			foreach (var w in waitingSingletons.ToList())
			{
				var instance = SingletonField(w.Value.FieldType).GetValue(null);
				if (instance == null) continue;
				waitingSingletons.Remove(w);
				if (w.Value.GetValue(w.Key) == null) w.Value.SetValue(w.Key, instance);
			}
		}

		// ---------------------------------------------------------------- instantiate and destroy
		internal static Transform TransformOf(Object o) { return o is GameObject ? ((GameObject)o).transform : ((Component)o).transform; }

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			var copy = CopyTree(source.transform, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
					if (pair.Key is Behaviour)
					{
						var b = (Behaviour)pair.Key;
						((Behaviour)pair.Value).SetEnabledRaw(b.enabled);
						((Behaviour)pair.Value).wired = b.wired;
					}
				}
			foreach (var pair in map.ToList())
				if (pair.Key is Transform)
				{
					var from = (Transform)pair.Key; var to = (Transform)pair.Value;
					to.localPosition = from.localPosition; to.localScale = from.localScale; to.localEulerAngles = from.localEulerAngles;
					if (from is RectTransform) CopyFields(from, to, map);
				}
			copy.gameObject.name = source.name + "(Clone)";
			if (position.HasValue) copy.position = position.Value;
			if (rotation.HasValue) copy.rotation = rotation.Value;
			if (copy.gameObject.activeSelf) ActivationChanged(copy.gameObject, true);
			return (Object)map[original];
		}

		static Transform CopyTree(Transform from, Dictionary<object, object> map)
		{
			var go = new GameObject(from.name);
			go.SetActiveRaw(from.gameObject.activeSelf);
			go.tag = from.gameObject.tag; go.layer = from.gameObject.layer;
			if (from is RectTransform) SwapToRect(go);
			map[from.gameObject] = go;
			map[from] = go.transform;
			foreach (var c in from.gameObject.components.Skip(1))
			{
				var clone = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Add(clone);
				map[c] = clone;
			}
			foreach (var child in from.children)
			{
				var t = CopyTree(child, map);
				t.parentTransform = go.transform;
				go.transform.children.Add(t);
			}
			return go.transform;
		}

		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
		/// <summary>
		/// Every instance field of the project's types is copied, private and non-serialized ones
		/// too, with delegates rebound to the copies; Unity's Instantiate copies only serialized
		/// fields and leaves the rest at their defaults.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (value is Delegate) return Delegate.Combine(((Delegate)value).GetInvocationList().Select(d => map.ContainsKey(d.Target ?? d)
				? Delegate.CreateDelegate(d.GetType(), map[d.Target], d.Method) : d).ToArray());
			object mapped;
			if (map.TryGetValue(value, out mapped)) return mapped;
			if (value is Object) return value;
			var type = value.GetType();
			if (value is Array)
			{
				var a = (Array)value;
				var copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && type.IsGenericType)
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value) list.Add(CopyValue(item, map));
				return list;
			}
			if (type.IsSerializable && type.GetConstructor(Type.EmptyTypes) != null && !(value is IEnumerable))
			{
				var copy = Activator.CreateInstance(type);
				map[value] = copy;
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		internal static void QueueDestroy(Object obj, float t) { doomed.Add(new KeyValuePair<Object, double>(obj, clock + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go == null && obj is Component)
			{
				var c = (Component)obj;
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				var b = c as Behaviour;
				if (b != null && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
				if (b != null && b.awoken) Send(b, "OnDestroy");
				if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, x => true);
				invokes.RemoveAll(i => i.owner == (object)c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (go == null) { obj.destroyed = true; return; }
			if (go.activeInHierarchy) ActivationChanged(go, false);
			DestroyTree(go);
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				var b = c as Behaviour;
				if (b != null && b.awoken) Send(b, "OnDestroy");
				invokes.RemoveAll(i => i.owner == (object)c);
				coroutines.RemoveAll(x => x.owner == (object)c);
				c.destroyed = true;
			}
			foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			go.destroyed = true;
			gameObjects.Remove(go);
		}

		internal static void Keep(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			// Marks the root of the tree, so a call on a child keeps the whole tree, while Unity's
			// DontDestroyOnLoad applies only to root objects.
			go.transform.root.gameObject.kept = true;
		}

		internal static Object[] Find(Type type, bool includeInactive)
		{
			var found = gameObjects.Where(g => !g.destroyed && (includeInactive || g.activeInHierarchy))
				.SelectMany(g => new Object[] { g }.Concat(g.components)).Where(o => type.IsInstanceOfType(o) && !o.destroyed).ToArray();
			var typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}

		// ---------------------------------------------------------------- scenes
		internal static void LoadScene(string name)
		{
			if (inFrame) { pendingScene = name; return; }
			foreach (var go in gameObjects.ToList())
				if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyNow(go);
			Action builder;
			if (!scenes.TryGetValue(name, out builder)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
			activeScene = name;
			Debug.Log("Loading scene " + name);
			builder();
		}

		// ---------------------------------------------------------------- coroutines and Invoke
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			coroutines.Add(c);
			c.Step(false);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.Where(x => x.owner == (object)owner && which(x)).ToList()) c.Stop();
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToList()) if (!c.done) c.Step(endOfFrame);
			coroutines.RemoveAll(c => c.done);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = clock + time, repeat = repeat });
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
			public float repeat;
			public void Fire()
			{
				if (repeat < 0) invokes.Remove(this); else at += Math.Max(repeat, frameStep);
				if (owner.destroyed || !owner.gameObject.activeInHierarchy) return;
				Send(owner, method);
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>
	/// Always finished in this stub, with progress 1, and a coroutine that yields one goes straight
	/// on in the same step (see Coroutine.Step); in Unity a scene or asset load finishes over later
	/// frames.
	/// </summary>
	public class AsyncOperation : YieldInstruction { public bool isDone { get { return true; } } public float progress { get { return 1; } } }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		readonly IEnumerator first;
		object waitingFor;
		double resumeAt;
		long lastFrame;
		bool started;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; first = routine; stack.Push(routine); }
		internal bool Runs(IEnumerator routine) { return first == routine; }
		internal void Stop() { done = true; }

		bool Ready()
		{
			if (waitingFor is WaitForSeconds) return Host.clock >= resumeAt;
			if (waitingFor is Coroutine) return ((Coroutine)waitingFor).done;
			if (waitingFor is WWW) return ((WWW)waitingFor).isDone;
			return Host.frame > lastFrame;
		}

		internal void Step(bool endOfFrame)
		{
			if (owner.destroyed || !owner.gameObject.activeInHierarchy) { done = true; return; }
			if (started && (waitingFor is WaitForEndOfFrame ? !endOfFrame : endOfFrame || !Ready())) return;
			started = true;
			lastFrame = Host.frame;
			while (stack.Count > 0)
			{
				bool more;
				try { more = stack.Peek().MoveNext(); }
				catch (Exception e) { Debug.LogError(e); done = true; return; }
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				var current = stack.Peek().Current;
				if (current is IEnumerator) { stack.Push((IEnumerator)current); continue; }
				if (current is AsyncOperation) continue;
				waitingFor = current;
				if (current is WaitForSeconds) resumeAt = Host.clock + ((WaitForSeconds)current).seconds;
				return;
			}
			done = true;
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Host.clock; } }
		/// <summary>
		/// Fixed at frameStep, one thirtieth of a second by default, and set at each frame; Unity's
		/// deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return Host.delta; } }
		/// <summary>
		/// Simulated seconds: Skip moves it on and Reset leaves it alone, so it keeps counting
		/// across a restart; Unity's value is the wall-clock time since the process began.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)Host.realClock; } }
	}
}
