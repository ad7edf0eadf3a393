// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, behaviours and
// their messages. Not Unity's code: a plain model of what the game's scripts rely on, driven by
// EngineHost (the stand-in's own API for the host program and the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		readonly int id = nextId++;
		internal bool destroyed;
		string m_name;

		public virtual string name
		{
			get { return this is Component c && c.gameObject != null && !(this is GameObject) ? c.gameObject.name : m_name; }
			set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else m_name = value; }
		}

		public int GetInstanceID() { return id; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override string ToString() { return (name ?? "") + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = (T)Cloner.Clone(original, null, false);
			Transform t = Cloner.TransformOf(clone);
			if (t != null) { t.position = position; t.rotation = rotation; }
			return clone;
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			T clone = (T)Cloner.Clone(original, parent, true);
			Transform t = Cloner.TransformOf(clone);
			if (t != null) { t.position = position; t.rotation = rotation; }
			return clone;
		}
		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineHost.ScheduleDestroy(obj, Time.time + t);
		}
		public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }
		/// <summary>
		/// The allowDestroyingAssets argument is ignored here, so assets and scene objects are
		/// destroyed alike. Unity refuses to destroy an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { EngineHost.DestroyNow(obj); }
		/// <summary>
		/// The flag is set on the object whether it is a root or a child. Unity applies
		/// DontDestroyOnLoad only to root objects and warns for any other.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { GameObject go = target is Component c ? c.gameObject : target as GameObject; if (go != null) go.dontDestroy = true; }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in EngineHost.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public static class Resources
	{
		/// <summary>Every object of the type that is not destroyed, inactive ones too.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in EngineHost.AllObjects())
			{
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
			}
			return found.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Only the constructor runs here, with no Awake or OnEnable, which Unity calls on a new
		/// ScriptableObject. The new() constraint is also stricter than Unity's signature.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool dontDestroy;
		internal int sceneId;
		/// <summary>
		/// Any string is accepted as a tag here. Unity throws when the tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			sceneId = EngineHost.currentSceneId;
			AttachTransform(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			EngineHost.Register(this);
			foreach (Type t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}
		internal GameObject(bool bare) { sceneId = EngineHost.currentSceneId; EngineHost.Register(this); }

		internal void AttachTransform(Transform t) { t.gameObject = this; components.Insert(0, t); }

		public override string name { get { return base.name; } set { base.name = value; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// This always gives the active scene, even though sceneId records where the object was
		/// made. Unity gives the scene the object belongs to.
		/// </summary>
		public UnityEngine.SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			bool now = activeInHierarchy;
			if (was != now) EngineHost.ActivationChanged(this, now);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
			{
				if (transform is RectTransform) return transform;
				var rt = new RectTransform();
				Transform old = transform;
				rt.CopyFrom(old);
				components[0] = rt;
				rt.gameObject = this;
				return rt;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { r.m_Type0, r.m_Type1 }) if (req != null && GetComponent(req) == null) AddComponent(req);
			if (activeInHierarchy) EngineHost.Awaken(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return transform.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		/// <summary>
		/// The options argument is not passed on, so RequireReceiver and DontRequireReceiver act
		/// alike here. Unity logs an error for RequireReceiver when no method receives the message.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb) EngineHost.CallMessage(mb, methodName, value);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject root in EngineHost.AllObjects().Where(g => g.transform.parent == null && g.activeInHierarchy && g.name == parts[0]))
				{
					Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
					if (parts.Length == 1) return root;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return EngineHost.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(go.transform, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			list.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t.children) Collect(child, includeInactive, list);
		}
		public T GetComponentInParent<T>() { return GetComponentsInParent<T>().FirstOrDefault(); }
		/// <summary>
		/// Inactive objects on the way up are searched too, and so GetComponentInParent searches
		/// them as well. Unity's calls without includeInactive skip inactive objects.
		/// </summary>
		public T[] GetComponentsInParent<T>()
		{
			var list = new List<T>();
			for (Transform t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
			return list.ToArray();
		}
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (go != null && go.activeInHierarchy) EngineHost.EnabledChanged(this, value);
			}
		}
		public bool isActiveAndEnabled { get { return m_enabled && go != null && go.activeInHierarchy; } }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingOn;
		internal bool done;
		internal IEnumerator routine;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName, 0);
			return m == null ? null : StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName, 1);
			return m == null ? null : StartCoroutine((IEnumerator)m.Invoke(this, new[] { value }));
		}
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; }

		public void Invoke(string methodName, float time) { invokes.Add(new InvokeEntry { method = methodName, due = Time.time + time, repeat = -1 }); EngineHost.Track(this); }
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
	}

	internal class InvokeEntry { public string method; public float due; public float repeat; }

	/// <summary>Instantiate: copies a GameObject hierarchy with its components and their serialized fields.</summary>
	internal static class Cloner
	{
		internal static Transform TransformOf(Object o) { return o is GameObject g ? g.transform : (o as Component)?.transform; }

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
		{
			if (original is GameObject || original is Component)
			{
				GameObject src = original is GameObject g ? g : ((Component)original).gameObject;
				var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				GameObject copy = CopyTree(src, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
				copy.name = src.name + "(Clone)";
				if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
				if (copy.activeInHierarchy) EngineHost.ActivationChanged(copy, true);
				return original is GameObject ? (Object)copy : (Object)map[original];
			}
			var obj = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, obj, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
			obj.name = original.name + "(Clone)";
			return obj;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var copy = new GameObject(true) { tag = src.tag, layer = src.layer };
			copy.name = src.name;
			copy.active = src.active;
			map[src] = copy;
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = copy;
				if (c is Transform) copy.AttachTransform((Transform)nc); else copy.components.Add(nc);
				map[c] = nc;
			}
			Transform t = copy.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parent_ = t;
				t.children.Add(cc.transform);
			}
			return copy;
		}

		static readonly HashSet<string> skip = new HashSet<string> { "go", "destroyed", "awoken", "started", "coroutines", "invokes", "parent_", "children", "m_name", "id" };

		internal static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static bool Serialized(FieldInfo f, bool engineType)
		{
			if (skip.Contains(f.Name) || f.IsInitOnly || f.IsNotSerialized) return false;
			if (engineType) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
			{
				bool engineType = f.DeclaringType.Assembly == typeof(Object).Assembly;
				if (!Serialized(f, engineType)) continue;
				f.SetValue(dst, CloneValue(f.GetValue(src), map, engineType));
			}
		}

		static object CloneValue(object v, Dictionary<object, object> map, bool shallow)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : v;
			if (shallow && !(v is IList)) return v;
			if (v is Array arr)
			{
				Array na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) na.SetValue(CloneValue(arr.GetValue(i), map, false), i);
				return na;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) nl.Add(CloneValue(item, map, false));
				return nl;
			}
			Type type = v.GetType();
			if (type.IsValueType) return v;
			// A [Serializable] class such as Dictionary is deep-copied field by field here. Unity
			// does not serialize a Dictionary, so its clone keeps only what the field initializers
			// and constructor set.
			if (!type.IsSerializable || typeof(Delegate).IsAssignableFrom(type)) return v;
			object copy = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
			foreach (FieldInfo f in Fields(type)) f.SetValue(copy, CloneValue(f.GetValue(v), map, false));
			return copy;
		}
	}

	internal sealed class ReferenceEqualityComparer : IEqualityComparer<object>
	{
		public static readonly ReferenceEqualityComparer Instance = new ReferenceEqualityComparer();
		public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
		public int GetHashCode(object obj) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj); }
	}
}
