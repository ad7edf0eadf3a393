// Stand-in for the Unity engine: the player loop. EngineHost is the stand-in's own API (not Unity's):
// the host program or a test starts it, registers scenes, steps frames and presses keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<int, Action> scenesByIndex = new Dictionary<int, Action>();
		static readonly Dictionary<string, int> sceneIndexByName = new Dictionary<string, int>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static int currentSceneId;
		internal static int activeSceneIndex;
		internal static string activeSceneName = "";
		static int? sceneToLoad;

		/// <summary>Set when Application.Quit went through (wantsToQuit allowed it).</summary>
		public static bool QuitRequested { get; private set; }
		/// <summary>Raised when a scene is loaded with the index, after its builder ran.</summary>
		public static event Action<int> SceneLoaded;
		/// <summary>Every Debug.Log line.</summary>
		public static event Action<string> Log;

		internal static void WriteLog(string s) { Log?.Invoke(s); }

		/// <summary>Forgets every object, scene and static engine state (tests call it between runs).</summary>
		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); pendingDestroy.Clear(); scenesByIndex.Clear(); sceneIndexByName.Clear();
			sceneToLoad = null; QuitRequested = false; SceneLoaded = null; Log = null;
			Time.Reset(); Input.Reset(); Application.Reset();
			Physics.gravity = new Vector3(0f, -9.81f, 0f);
			activeSceneIndex = 0; activeSceneName = "";
		}

		/// <summary>Registers a scene: LoadScene(index or name) destroys the current scene's objects and runs build.</summary>
		public static void RegisterScene(int index, string name, Action build)
		{
			scenesByIndex[index] = build;
			sceneIndexByName[name] = index;
			SceneManagement.SceneManager.sceneNames[index] = name;
		}

		/// <summary>Starts the engine: runs every [RuntimeInitializeOnLoadMethod] in the loaded assemblies once.</summary>
		public static void Start()
		{
			// Every parameterless [RuntimeInitializeOnLoadMethod] runs here in one pass, whatever
			// its load type, before any scene is loaded. Unity runs the BeforeSceneLoad ones
			// before the first scene's Awake calls, and the default AfterSceneLoad ones after that
			// scene has loaded.
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in types)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false) && m.GetParameters().Length == 0)
							m.Invoke(null, null);
			}
		}

		/// <summary>Loads the registered scene now (as at the start of the game).</summary>
		public static void LoadScene(int index)
		{
			if (!scenesByIndex.ContainsKey(index)) throw new ArgumentException("Scene " + index + " is not registered");
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
			pendingDestroy.Clear();
			currentSceneId++;
			activeSceneIndex = index;
			activeSceneName = SceneManagement.SceneManager.sceneNames.TryGetValue(index, out string n) ? n : "";
			scenesByIndex[index]();
			SceneLoaded?.Invoke(index);
		}

		internal static void RequestScene(int index) { sceneToLoad = index; }
		internal static void RequestScene(string name)
		{
			if (!sceneIndexByName.TryGetValue(name, out int index)) throw new ArgumentException("Scene '" + name + "' is not registered");
			sceneToLoad = index;
		}
		internal static void QuitAccepted() { QuitRequested = true; }

		/// <summary>Key goes down at the next frame and comes up the frame after.</summary>
		public static void PressKey(KeyCode key) { Input.Queue(key, true, true); }
		/// <summary>Key goes down at the next frame and stays held until ReleaseKey.</summary>
		public static void HoldKey(KeyCode key) { Input.Queue(key, true, false); }
		public static void ReleaseKey(KeyCode key) { Input.Queue(key, false, false); }
		/// <summary>Text typed during the next frame (Input.inputString).</summary>
		public static void TypeText(string text) { Input.QueueText(text); }
		public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }

		/// <summary>Runs frames of dt seconds until `seconds` of unscaled time have passed.</summary>
		public static void Run(float seconds, float dt = 1f / 60f)
		{
			for (float t = 0; t < seconds - 1e-6f; t += dt) Step(dt);
		}

		/// <summary>Runs one frame of dt seconds: Start, FixedUpdate, Update, nav mesh agents, rigidbodies, invokes, coroutines, LateUpdate, OnGUI, destroys, a requested quit.</summary>
		public static void Step(float dt)
		{
			if (sceneToLoad.HasValue) { int s = sceneToLoad.Value; sceneToLoad = null; LoadScene(s); }
			Time.Advance(dt);
			Input.BeginFrame();
			RunStarts();
			// FixedUpdate runs exactly once in each Step, with Time.deltaTime equal to the frame's
			// scaled dt, and rigidbodies move only after Update. Unity instead runs FixedUpdate
			// zero or more times per frame at the fixed timestep, returns Time.fixedDeltaTime for
			// deltaTime inside it, and steps physics right after it, before Update.
			ForEachLive(b => CallMessage(b, "FixedUpdate"));
			ForEachLive(b => { if (!b.started) return; CallMessage(b, "Update"); });
			AI.NavMeshAgent.StepAll(Time.deltaTime);
			Rigidbody.StepAll(Time.deltaTime);
			ForEachActive(RunInvokes);
			ForEachActive(b => RunCoroutines(b, false));
			ForEachLive(b => { if (b.started) CallMessage(b, "LateUpdate"); });
			ForEachLive(b => { if (b.started) CallMessage(b, "OnGUI"); });
			ForEachActive(b => RunCoroutines(b, true));
			foreach (var p in pendingDestroy.Where(p => p.Value <= Time.time).ToArray())
			{
				pendingDestroy.Remove(p);
				DestroyNow(p.Key);
			}
			Application.EndOfFrameQuit();
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				var toStart = behaviours.Where(b => !b.started && b.awoken && b.isActiveAndEnabled && Runs(b)).ToArray();
				if (toStart.Length == 0) return;
				foreach (MonoBehaviour b in toStart)
				{
					if (b.started || !b.isActiveAndEnabled) continue;
					b.started = true;
					CallMessage(b, "Start");
				}
			}
		}

		static void ForEachLive(Action<MonoBehaviour> action)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.isActiveAndEnabled && Runs(b)) action(b);
		}

		static void ForEachActive(Action<MonoBehaviour> action)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject != null && b.gameObject.activeInHierarchy && Runs(b)) action(b);
		}

		/// <summary>While Application.isPlaying is false (the editor), a frame runs only the [ExecuteInEditMode]/[ExecuteAlways] scripts.</summary>
		static bool Runs(MonoBehaviour b)
		{
			return Application.isPlaying || b.GetType().IsDefined(typeof(ExecuteInEditMode), true) || b.GetType().IsDefined(typeof(ExecuteAlways), true);
		}

		internal static IEnumerable<GameObject> AllObjects() { return objects.Where(o => !o.destroyed).ToArray(); }
		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void Track(MonoBehaviour b) { if (!behaviours.Contains(b)) behaviours.Add(b); }

		internal static void ScheduleDestroy(Object obj, float when) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, when)); }

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) ActivationChanged(go, false);
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb && mb.awoken) CallMessage(mb, "OnDestroy");
					c.destroyed = true;
				}
				if (go.transform.parent_ != null) go.transform.parent_.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy && b is MonoBehaviour mb)
				{
					CallMessage(mb, "OnDisable");
					mb.StopAllCoroutines();
				}
				if (c is MonoBehaviour m2 && m2.awoken) CallMessage(m2, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour m3) behaviours.Remove(m3);
			}
			else obj.destroyed = true;
		}

		/// <summary>Awake and OnEnable for a component added to an active object.</summary>
		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour b) || b.awoken) return;
			Track(b);
			b.awoken = true;
			CallMessage(b, "Awake");
			if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) CallMessage(b, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			var list = new List<MonoBehaviour>();
			Gather(go, list);
			if (nowActive)
			{
				foreach (MonoBehaviour b in list.Where(x => !x.awoken)) { Track(b); b.awoken = true; CallMessage(b, "Awake"); }
				foreach (MonoBehaviour b in list) if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) CallMessage(b, "OnEnable");
			}
			else
			{
				foreach (MonoBehaviour b in list)
				{
					if (b.enabled && b.awoken) CallMessage(b, "OnDisable");
					b.StopAllCoroutines();
				}
			}
		}

		static void Gather(GameObject go, List<MonoBehaviour> list)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components) if (c is MonoBehaviour b && !b.destroyed) list.Add(b);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active) Gather(child.gameObject, list);
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			if (!(b is MonoBehaviour mb)) return;
			if (!mb.awoken) { Awaken(mb); return; }
			CallMessage(mb, enabled ? "OnEnable" : "OnDisable");
		}

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			methodCache[key] = m;
			return m;
		}

		/// <summary>Calls a message method by name (private too); returns false when the behaviour has none. As in Unity, an exception is logged and the frame goes on.</summary>
		internal static bool CallMessage(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = arg == null ? FindMethod(b.GetType(), name, 0) : null;
			object[] args = null;
			if (m == null) { m = FindMethod(b.GetType(), name, 1); args = new[] { arg }; }
			if (m == null) return false;
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
			if (result is IEnumerator routine) b.StartCoroutine(routine);
			return true;
		}

		static void RunInvokes(MonoBehaviour b)
		{
			foreach (InvokeEntry i in b.invokes.ToArray())
			{
				if (i.due > Time.time || !b.invokes.Contains(i)) continue;
				if (i.repeat > 0) i.due += i.repeat; else b.invokes.Remove(i);
				CallMessage(b, i.method);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			c.stack.Push(routine);
			Track(owner);
			owner.coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void RunCoroutines(MonoBehaviour b, bool endOfFrame)
		{
			foreach (Coroutine c in b.coroutines.ToArray())
			{
				if (c.done) { b.coroutines.Remove(c); continue; }
				if ((c.waitingOn is WaitForEndOfFrame) != endOfFrame) continue;
				if (Waiting(c.waitingOn)) continue;
				Advance(c);
				if (c.done) b.coroutines.Remove(c);
			}
		}

		static bool Waiting(object w)
		{
			switch (w)
			{
				case WaitForSeconds s: return Time.time < s.until;
				case WaitForSecondsRealtime r: return Time.realtimeSinceStartup < r.until;
				case CustomYieldInstruction y: return y.keepWaiting;
				case Coroutine co: return !co.done;
				default: return false;
			}
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				if (c.stack.Count == 0) { c.done = true; return; }
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; return; }
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (y is WaitForSeconds s) s.until = Time.time + s.seconds;
				if (y is WaitForSecondsRealtime r) r.until = Time.realtimeSinceStartup + r.seconds;
				c.waitingOn = y;
				return;
			}
		}
	}
}
