// Stand-in for the Unity engine's core: objects, components, messages, coroutines, scenes and the
// frame loop. Nothing is rendered and no physics runs; the host drives frames and delivers collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o)
		{
			return o is not null && !o.destroyed;
		}

		/// <summary>
		/// Destroy here removes a GameObject and everything under it at once and does nothing for a
		/// component. Unity waits until the end of the frame and also destroys a component that is
		/// passed to it.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (o is GameObject g && g) Engine.DestroyTree (g);
		}

		public static void DontDestroyOnLoad (Object o)
		{
			Transform t = (o as GameObject ?? ((Component)o).gameObject).transform;
			while (t.parent) t = t.parent;
			t.gameObject.keep = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return Engine.ActiveComponents ().OfType<T> ().FirstOrDefault ();
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Engine.Copy (source, null, map);
			foreach (Object o in map.Values)
				if (o is Component c) {
					Engine.Remap (c, map);
					if (c is Transform t) t.position += position - source.transform.position;
				}
			copy.transform.rotation = rotation;
			Engine.roots.Add (copy);
			Engine.Awaken (copy);
			return (T)map [original];
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
		/// in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();
		internal bool active = true, keep, prefab;
		public Transform transform { get; internal set; }

		public GameObject (string name) : this (name, true)
		{
		}

		internal GameObject (string name, bool inScene)
		{
			this.name = name;
			if (inScene) {
				transform = new Transform ();
				Attach (transform);
				Engine.roots.Add (this);
			}
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent ? transform.parent.gameObject.activeInHierarchy : !prefab); }
		}

		public void SetActive (bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Engine.Awaken (this);
			else if (was && !activeInHierarchy) Engine.Deactivate (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			// as Unity's serialization leaves them: public arrays empty, not null
			foreach (FieldInfo f in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType.IsArray && f.GetValue (c) == null) f.SetValue (c, Array.CreateInstance (f.FieldType.GetElementType (), 0));
			Attach (c);
			if (activeInHierarchy && !Engine.building) Engine.Wake (c);
			return c;
		}

		public Component AddComponent (Type type)
		{
			return (Component)typeof (GameObject).GetMethod ("AddComponent", Type.EmptyTypes).MakeGenericMethod (type).Invoke (this, null);
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> ()
		{
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return Engine.Tree (this).Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		public bool CompareTag (string t)
		{
			return tag == t;
		}

		public void SendMessage (string method, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToList ())
				received |= Engine.Send (c, method, value == null ? new object[0] : new[] { value });
			if (!received) Debug.LogError ("SendMessage " + method + " has no receiver!");
		}

		public static GameObject Find (string name)
		{
			return Engine.Active ().FirstOrDefault (g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.Active ().FirstOrDefault (g => g.tag == tag);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started, on;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}


		public T[] GetComponentsInChildren<T> ()
		{
			return gameObject.GetComponentsInChildren<T> ();
		}

		internal virtual Component Clone ()
		{
			var c = (Component)MemberwiseClone ();
			c.awoken = c.started = c.on = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				isEnabled = value;
				if (value && awoken && gameObject.activeInHierarchy) Engine.Wake (this);
				else if (!value && on) {
					on = false;
					Engine.Send (this, "OnDisable");
				}
			}
		}
	}

	public class Coroutine
	{
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal float wakeAt;
		internal AsyncOperation operation;
		internal int steppedFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> routines = new List<Coroutine> ();

		internal override Component Clone ()
		{
			var c = (MonoBehaviour)base.Clone ();
			c.routines = new List<Coroutine> ();
			return c;
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine ();
			c.stack.Push (routine);
			if (Engine.Step (c)) routines.Add (c);
			return c;
		}

		public void StopCoroutine (IEnumerator routine)
		{
			routines.RemoveAll (c => c.stack.Contains (routine));
		}

		public void StopAllCoroutines ()
		{
			routines.Clear ();
		}

		public void Invoke (string method, float delay)
		{
			Engine.invokes.Add (Tuple.Create (this, method, Time.time + delay));
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// Each transform stores its own position, and a child does not move when its parent moves.
		/// In Unity, children move with their parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform) parentTransform.children.Remove (this);
				else Engine.roots.Remove (gameObject);
				parentTransform = value;
				if (value) value.children.Add (this);
				else Engine.roots.Add (gameObject);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index)
		{
			return children [index];
		}

		public bool IsChildOf (Transform t)
		{
			return t && (this == t || (parent && parent.IsChildOf (t)));
		}

		/// <summary>
		/// Read-only here, while Unity's eulerAngles can also be set.
		/// </summary>
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate (float x, float y, float z)
		{
			rotation = rotation * Quaternion.Euler (x, y, z);
		}

		public void LookAt (Transform target)
		{
			rotation = Quaternion.LookRotation (target.position - position);
		}

		public Vector3 InverseTransformDirection (Vector3 direction)
		{
			return Quaternion.Inverse (rotation) * direction;
		}

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 p = InverseTransformDirection (point - position);
			return new Vector3 (p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		internal override Component Clone ()
		{
			var t = (Transform)base.Clone ();
			t.children = new List<Transform> ();
			return t;
		}
	}

	// What the host program uses to run the game: scenes in build order, frames, keys and collisions.
	public static class Engine
	{
		public static TextWriter Out = Console.Out;
		public static readonly List<Exception> Errors = new List<Exception> ();
		public const float FrameSeconds = 0.05f;
		public const float LoadSeconds = 1f;
		internal static List<GameObject> roots = new List<GameObject> ();
		internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>> ();
		internal static List<Tuple<AsyncOperation, int, float>> loads = new List<Tuple<AsyncOperation, int, float>> ();
		internal static List<KeyCode> keys = new List<KeyCode> ();
		internal static bool building;
		static List<Tuple<string, Action>> scenes = new List<Tuple<string, Action>> ();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo> ();
		static int pending = -1;
		static float unscaledTime;

		public static void AddScene (string name, Action build)
		{
			scenes.Add (Tuple.Create (name, build));
		}

		// Starts afresh: no scenes, objects, stored prefs or pending work.
		public static void Reset ()
		{
			roots.Clear (); invokes.Clear (); loads.Clear (); keys.Clear (); scenes.Clear (); Errors.Clear ();
			PlayerPrefs.DeleteAll ();
			pending = -1;
			unscaledTime = Time.time = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
		}

		public static GameObject Prefab (GameObject g)
		{
			roots.Remove (g);
			g.prefab = true;
			return g;
		}

		public static IEnumerable<GameObject> Roots { get { return roots; } }

		internal static IEnumerable<GameObject> Tree (GameObject g)
		{
			yield return g;
			foreach (Transform t in g.transform.children.ToList ())
				foreach (GameObject c in Tree (t.gameObject))
					yield return c;
		}

		public static IEnumerable<GameObject> Active ()
		{
			return roots.ToList ().SelectMany (Tree).Where (g => g.activeInHierarchy);
		}

		internal static IEnumerable<Component> ActiveComponents ()
		{
			return Active ().SelectMany (g => g.components.ToList ());
		}

		internal static int SceneIndex (string name)
		{
			int index = scenes.FindIndex (s => s.Item1 == name);
			if (index < 0)
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			return index;
		}

		internal static void Load (int index)
		{
			if (index >= 0) pending = index;
		}

		internal static AsyncOperation LoadAsync (int index)
		{
			if (index < 0) return null;
			var op = new AsyncOperation ();
			// An async load here always finishes after LoadSeconds, one second of unscaled time,
			// whatever the scene. In Unity it finishes when the scene has actually loaded.
			loads.Add (Tuple.Create (op, index, unscaledTime + LoadSeconds));
			return op;
		}

		static void Build (int index)
		{
			foreach (GameObject g in roots.ToList ())
				if (!g.keep) DestroyTree (g);
			Application.loadedLevelName = scenes [index].Item1;
			building = true;
			try {
				scenes [index].Item2 ();
			} finally {
				building = false;
			}
			foreach (GameObject g in roots.ToList ())
				Awaken (g);
		}

		internal static void Awaken (GameObject root)
		{
			foreach (GameObject g in Tree (root).ToList ())
				foreach (Component c in g.components.ToList ())
					if (g.activeInHierarchy) Wake (c);
		}

		internal static void Wake (Component c)
		{
			if (!c.awoken) {
				c.awoken = true;
				Send (c, "Awake");
			}
			if (!c.on && (!(c is Behaviour b) || b.enabled) && c.gameObject.activeInHierarchy) {
				c.on = true;
				Send (c, "OnEnable");
			}
		}

		internal static void Deactivate (GameObject root)
		{
			foreach (GameObject g in Tree (root))
				foreach (Component c in g.components.ToList ()) {
					if (c is MonoBehaviour m) m.routines.Clear ();
					if (c.on) {
						c.on = false;
						Send (c, "OnDisable");
					}
				}
		}

		internal static void DestroyTree (GameObject g)
		{
			if (g.activeInHierarchy) Deactivate (g);
			if (g.transform.parent) g.transform.parent.children.Remove (g.transform);
			roots.Remove (g);
			foreach (GameObject o in Tree (g))
				foreach (Object c in o.components.Cast<Object> ().Append (o))
					c.destroyed = true;
		}

		internal static GameObject Copy (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject (source.name, false) { tag = source.tag, active = source.active };
			map [source] = g;
			foreach (Component c in source.components) {
				Component k = c.Clone ();
				g.Attach (k);
				map [c] = k;
				if (k is Transform t) g.transform = t;
			}
			typeof (Transform).GetField ("parentTransform", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (g.transform, parent);
			if (parent) parent.children.Add (g.transform);
			foreach (Transform t in source.transform.children)
				Copy (t.gameObject, g.transform, map);
			return g;
		}

		// Points a copy's references to objects of the original at their copies, as Instantiate does.
		internal static void Remap (Component c, Dictionary<Object, Object> map)
		{
			for (Type type = c.GetType (); type.Assembly != typeof (Engine).Assembly || !type.FullName.StartsWith ("UnityEngine."); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue (c);
					if (value is Object o && map.ContainsKey (o)) f.SetValue (c, map [o]);
					else if (value is Object[] array && array.Length > 0) {
						var copy = (Object[])array.Clone ();
						for (int i = 0; i < copy.Length; i++)
							if (copy [i] is not null && map.ContainsKey (copy [i])) copy [i] = map [copy [i]];
						f.SetValue (c, copy);
					}
				}
		}

		// Sends a message as Unity does, by name; an exception is printed and the game goes on.
		internal static bool Send (Component c, string message, params object[] args)
		{
			var key = Tuple.Create (c.GetType (), message);
			if (!methods.TryGetValue (key, out MethodInfo method)) {
				for (Type t = c.GetType (); t != null && method == null; t = t.BaseType)
					method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == message && m.GetParameters ().Length <= 1);
				methods [key] = method;
			}
			if (method == null) return false;
			ParameterInfo[] parameters = method.GetParameters ();
			try {
				if (parameters.Length == 1 && args.Length == 1 && args [0] is string s && parameters [0].ParameterType != typeof (string))
					args = new[] { Convert.ChangeType (s, parameters [0].ParameterType) };
				method.Invoke (c, parameters.Length == 0 ? null : args.Length > 0 ? args : new object[1]);
			} catch (Exception e) {
				Report (e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}

		internal static void Report (Exception e)
		{
			Errors.Add (e);
			Out.WriteLine (e.GetType ().FullName + ": " + e.Message + "\n" + e.StackTrace);
		}

		// Runs a coroutine to its next yield; false once it has ended.
		internal static bool Step (Coroutine c)
		{
			c.steppedFrame = Time.frameCount;
			c.operation = null;
			while (c.stack.Count > 0) {
				IEnumerator top = c.stack.Peek ();
				try {
					if (!top.MoveNext ()) {
						c.stack.Pop ();
						continue;
					}
				} catch (Exception e) {
					Report (e);
					return false;
				}
				if (top.Current is WaitForSeconds w) c.wakeAt = Time.time + w.seconds;
				else if (top.Current is AsyncOperation op) c.operation = op;
				else if (top.Current is IEnumerator inner) {
					c.stack.Push (inner);
					continue;
				} else c.wakeAt = 0;
				return true;
			}
			return false;
		}

		public static void Quit ()
		{
			foreach (Component c in ActiveComponents ().ToList ())
				Send (c, "OnApplicationQuit");
		}

		public static void Press (KeyCode key)
		{
			keys.Add (key);
		}

		// One frame of game time: a scene load asked for, Start, Update, Invoke, coroutines, LateUpdate.
		public static void Frame ()
		{
			Time.frameCount++;
			Time.deltaTime = FrameSeconds * Time.timeScale;
			Time.time += Time.deltaTime;
			unscaledTime += FrameSeconds;
			foreach (var load in loads.ToList ())
				if (unscaledTime + 1e-4f >= load.Item3) {
					loads.Remove (load);
					pending = load.Item2;
					load.Item1.isDone = true;
				}
			if (pending >= 0) {
				int index = pending;
				pending = -1;
				Build (index);
			}
			List<Component> live = ActiveComponents ().ToList ();
			foreach (Component c in live)
				if (c is MonoBehaviour m && !m.started && m.enabled && m.gameObject.activeInHierarchy) {
					m.started = true;
					Send (m, "Start");
				}
			Each ("Update");
			foreach (var call in invokes.ToList ())
				if (Time.time + 1e-4f >= call.Item3) {
					invokes.Remove (call);
					if (call.Item1) Send (call.Item1, call.Item2);
				}
			foreach (MonoBehaviour m in ActiveComponents ().OfType<MonoBehaviour> ().ToList ())
				foreach (Coroutine c in m.routines.ToList ()) {
					bool due = c.operation != null ? c.operation.isDone : Time.time + 1e-4f >= c.wakeAt;
					if (due && c.steppedFrame < Time.frameCount && m.routines.Contains (c) && !Step (c))
						m.routines.Remove (c);
				}
			Each ("LateUpdate");
			keys.Clear ();
		}

		static void Each (string message)
		{
			foreach (Component c in ActiveComponents ().ToList ())
				if (c is MonoBehaviour m && m.started && m.enabled && m.gameObject.activeInHierarchy) Send (m, message);
		}

		public static void RunFor (float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += FrameSeconds) Frame ();
		}

		// Delivers a collision between two objects, as physics would: the second, with all under it, is first
		// brought against the first, one unit away (to its right if they stand on one spot); each is told of the other.
		public static void Collide (GameObject a, GameObject b, float speed)
		{
			Vector3 apart = b.transform.position - a.transform.position;
			Vector3 offset = a.transform.position + (apart.magnitude == 0 ? a.transform.rotation * Vector3.right : apart.normalized) - b.transform.position;
			foreach (GameObject g in Tree (b))
				g.transform.position += offset;
			Vector3 point = (a.transform.position + b.transform.position) * 0.5f;
			foreach (var pair in new[] { Tuple.Create (a, b), Tuple.Create (b, a) }) {
				Vector3 normal = (pair.Item1.transform.position - pair.Item2.transform.position).normalized;
				var collision = new Collision (pair.Item2, new[] { new ContactPoint (point, normal) }, normal * speed);
				foreach (MonoBehaviour m in pair.Item1.components.OfType<MonoBehaviour> ().ToList ())
					if (pair.Item1.activeInHierarchy) Send (m, "OnCollisionEnter", collision);
			}
		}
	}
}
