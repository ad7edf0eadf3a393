// Stand-in for the Unity engine: time, input, application, PlayerPrefs, debug log, attributes and
// yield instructions. Fed by EngineHost; PlayerPrefs live in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			unscaledTime += dt;
			// realtimeSinceStartup grows by each stepped dt, so it is simulated time that ignores
			// timeScale. In Unity it reads the real clock.
			realtimeSinceStartup += dt;
			frameCount++;
		}
		internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<Tuple<KeyCode, bool, bool>> queued = new List<Tuple<KeyCode, bool, bool>>();
		static readonly List<KeyCode> releaseNext = new List<KeyCode>();
		static string queuedText = "";
		public static string inputString { get; private set; } = "";
		public static Vector3 mousePosition;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static void Queue(KeyCode key, bool press, bool tap) { queued.Add(Tuple.Create(key, press, tap)); }
		internal static void QueueText(string text) { queuedText += text; }
		internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); queued.Clear(); releaseNext.Clear(); queuedText = inputString = ""; axes.Clear(); }

		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			foreach (KeyCode k in releaseNext) if (held.Remove(k)) up.Add(k);
			releaseNext.Clear();
			foreach (var q in queued)
			{
				if (q.Item2) { if (held.Add(q.Item1)) down.Add(q.Item1); if (q.Item3) releaseNext.Add(q.Item1); }
				else if (held.Remove(q.Item1)) up.Add(q.Item1);
			}
			queued.Clear();
			inputString = queuedText;
			queuedText = "";
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKey(string name) { return GetKey(Parse(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }
		/// <summary>
		/// Key names are parsed as KeyCode member names, with spaces removed and case ignored, so
		/// "left shift" works. Unity's "up" for the arrow key throws here, and "1" gives KeyCode
		/// value 1 instead of Alpha1 as in Unity.
		/// </summary>
		static KeyCode Parse(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name.Replace(" ", ""), true); }
		public static bool anyKeyDown { get { return down.Count > 0 || inputString.Length > 0; } }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		/// <summary>
		/// Axes are plain values set through axes, with no key mapping or smoothing. A name that
		/// was never set gives 0 here, while Unity throws an ArgumentException for an axis that is
		/// not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Application
	{
		public static event Func<bool> wantsToQuit;
		public static event Action quitting;
		public static bool isPlaying = true;
		public static string version = "1.0";
		/// <summary>
		/// dataPath is a folder under persistentDataPath here, not the game's own data folder as in
		/// Unity.
		/// </summary>
		public static string dataPath { get { return Path.Combine(persistentDataPath, "Data"); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		/// <summary>UNITY_PERSISTENT_DATA_PATH when set, else ~/.config/unity3d/game.</summary>
		public static string persistentDataPath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				string p = string.IsNullOrEmpty(env) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "game") : env;
				Directory.CreateDirectory(p);
				return p;
			}
		}
		static bool quitRequested;
		internal static void Reset() { wantsToQuit = null; quitting = null; quitRequested = false; isPlaying = true; }

		/// <summary>As in Unity, the quit is taken up when the frame ends (see EndOfFrameQuit).</summary>
		public static void Quit() { quitRequested = true; }

		/// <summary>Asks wantsToQuit, then raises quitting and tells the host.</summary>
		internal static void EndOfFrameQuit()
		{
			if (!quitRequested) return;
			quitRequested = false;
			if (wantsToQuit != null)
				foreach (Func<bool> f in wantsToQuit.GetInvocationList())
					if (!f()) return;
			quitting?.Invoke();
			EngineHost.QuitAccepted();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.WriteLog(message?.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		/// <summary>Also written to standard error, so a script's exception is seen.</summary>
		public static void LogException(Exception e) { Console.Error.WriteLine(e); Log(e); }
		/// <summary>
		/// DrawRay draws nothing here; in Unity it draws a line in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 a, Vector3 b, Color c = default(Color), float d = 0) { }
	}

	/// <summary>Key/value prefs kept in a file (prefs.txt) under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				string path = FilePath;
				if (values == null || loadedFrom != path)
				{
					values = new Dictionary<string, string>();
					loadedFrom = path;
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value))); }
		/// <summary>
		/// Every set rewrites the whole file at once, where Unity keeps changes in memory until
		/// Save or quitting.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }
		public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		static bool TryGet(string key, char kind, out string value)
		{
			value = null;
			if (!Values.TryGetValue(key, out string v) || v.Length == 0 || v[0] != kind) return false;
			value = v.Substring(1);
			return true;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return TryGet(key, 's', out string v) ? v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return TryGet(key, 'i', out string v) ? int.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return TryGet(key, 'f', out string v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds, until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		internal float seconds, until;
		public WaitForSecondsRealtime(float time) { seconds = time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// HeaderAttribute, RangeAttribute and TextAreaAttribute drop their arguments here, while Unity
	/// keeps them in public fields (header, min and max, minLines and maxLines).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlways : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type a, Type b) { m_Type0 = a; m_Type1 = b; }
	}
	public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
		public RuntimeInitializeOnLoadMethodAttribute() { }
		/// <summary>
		/// The load type is ignored here, while Unity keeps it in loadType and uses it to choose
		/// when the method runs.
		/// </summary>
		public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		internal static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestScene(sceneBuildIndex); }
		public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName); }
		/// <summary>
		/// The mode is ignored, so an Additive load replaces the current scene as Single does,
		/// unlike Unity, which keeps the scenes already loaded.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { EngineHost.RequestScene(sceneBuildIndex); }
		public static Scene GetActiveScene() { return new Scene { buildIndex = EngineHost.activeSceneIndex, name = EngineHost.activeSceneName }; }
	}
}
