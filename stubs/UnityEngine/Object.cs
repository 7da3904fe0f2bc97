// Stand-in for the Unity engine: objects, components, the transform tree, MonoBehaviour with its
// coroutines, and Instantiate, which copies an object tree with its components' field values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		string objName;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)Instantiate ((Object)original);
		}

		public static Object Instantiate (Object original)
		{
			Component comp = original as Component;
			GameObject src = comp ? comp.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = CopyTree (src, null, map);
			foreach (var pair in map) {
				if (pair.Key is Component) {
					CopyFields ((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = src.transform.localPosition;
			Engine.AddRoot (copy);
			Engine.Wake (copy);
			return comp ? map [comp] : copy;
		}

		static GameObject CopyTree (GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject (src.name, false);
			go.tag = src.tag;
			go.active = src.active;
			map [src] = go;
			foreach (Component c in src.components) {
				Component nc = c is Transform ? go.AddComponent (c.GetType ()) : go.Attach ((Component)Activator.CreateInstance (c.GetType (), true));
				map [c] = nc;
			}
			if (parent != null) {
				go.transform.SetParent (parent, false);
			}
			foreach (Transform child in src.transform.children) {
				CopyTree (child.gameObject, go.transform, map);
			}
			return go;
		}

		/// <summary>
		/// Copies every instance field not marked NonSerialized, private ones included, while Unity
		/// copies only public fields and those marked SerializeField.
		/// </summary>
		static void CopyFields (Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType (); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsNotSerialized) {
						f.SetValue (dst, MapValue (f.GetValue (src), map));
					}
				}
			}
		}

		/// <summary>
		/// Dictionaries are copied here, though Unity does not serialize them. Instances of plain
		/// classes come back as they are, so the clone and the original share them, whereas Unity
		/// gives a serializable class its own copy.
		/// </summary>
		static object MapValue (object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if ((object)o != null) {
				Object m;
				return map.TryGetValue (o, out m) ? m : o;
			}
			UnityEvent e = v as UnityEvent;
			if (e != null) {
				var ne = (UnityEvent)Activator.CreateInstance (e.GetType ());
				foreach (UnityAction a in e.calls) {
					object target = MapValue (a.Target, map);
					ne.AddListener (target == a.Target ? a : (UnityAction)Delegate.CreateDelegate (typeof(UnityAction), target, a.Method));
				}
				return ne;
			}
			Array arr = v as Array;
			if (arr != null) {
				Array na = (Array)arr.Clone ();
				for (int i = 0; i < na.Length; i++) {
					na.SetValue (MapValue (arr.GetValue (i), map), i);
				}
				return na;
			}
			IList list = v as IList;
			if (list != null && v.GetType ().IsGenericType) {
				var nl = (IList)Activator.CreateInstance (v.GetType ());
				foreach (object item in list) {
					nl.Add (MapValue (item, map));
				}
				return nl;
			}
			IDictionary dict = v as IDictionary;
			if (dict != null) {
				var nd = (IDictionary)Activator.CreateInstance (v.GetType ());
				foreach (DictionaryEntry entry in dict) {
					nd [entry.Key] = MapValue (entry.Value, map);
				}
				return nd;
			}
			return v;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj) {
				Engine.destroyQueue.Add (obj);
			}
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			Component comp = obj as Component;
			GameObject go = comp ? comp.gameObject : (GameObject)obj;
			go.transform.root.gameObject.dontDestroy = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (GameObject go in Engine.SceneObjects ()) {
				if (go.activeInHierarchy) {
					if (go is T) {
						return go as T;
					}
					foreach (Component c in go.components) {
						if (c is T) {
							return c as T;
						}
					}
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool active = true;
		[NonSerialized] internal bool inScene;
		[NonSerialized] internal bool dontDestroy;
		public string tag = "Untagged";

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name) : this (name, true)
		{
		}

		internal GameObject (string name, bool root)
		{
			this.name = name;
			Attach (new Transform ());
			if (root) {
				Engine.AddRoot (this);
			}
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get {
				if (!active || destroyed) {
					return false;
				}
				Transform p = transform.parent;
				return p == null ? inScene : p.gameObject.activeInHierarchy;
			}
		}

		internal Component Attach (Component c)
		{
			c.go = this;
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			if (c is Transform) {
				// A RectTransform takes the place of the plain Transform.
				Transform old = transform;
				Transform t = (Transform)c;
				t.go = this;
				t.localPosition = old.localPosition;
				t.children = old.children;
				foreach (Transform child in t.children) {
					child.parentT = t;
				}
				t.parentT = old.parentT;
				if (old.parentT != null) {
					old.parentT.children [old.parentT.children.IndexOf (old)] = t;
				}
				components [0] = t;
				return t;
			}
			Attach (c);
			if (activeInHierarchy) {
				Engine.Wake (this);
			}
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		/// <summary>
		/// The object's own components count even when it is inactive; by default Unity returns a
		/// component only from an active object.
		/// </summary>
		public T GetComponentInChildren<T> ()
		{
			T mine = GetComponent<T> ();
			if (mine != null) {
				return mine;
			}
			foreach (Transform child in transform.children) {
				if (child.gameObject.active) {
					T found = child.gameObject.GetComponentInChildren<T> ();
					if (found != null) {
						return found;
					}
				}
			}
			return default(T);
		}

		public void SetActive (bool value)
		{
			active = value;
			if (value && activeInHierarchy) {
				Engine.Wake (this);
			}
		}

		/// <summary>
		/// Calls the method, private too, on every MonoBehaviour of the object.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour) {
					Engine.Call (c, methodName, value);
				}
			}
		}

		/// <summary>
		/// Compares the whole name only; Unity's GameObject.Find also accepts a path with slashes.
		/// </summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject go in Engine.SceneObjects ()) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.transform; } }

		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T> ()
		{
			return go.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return go.GetComponentInChildren<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled { get { return enabled && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		/// <summary>
		/// Runs the routine to its first yield now; the engine resumes it after each frame's Update.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			if (!go.activeInHierarchy) {
				Debug.Log ("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				co.done = true;
				return co;
			}
			Engine.Step (co);
			if (!co.done) {
				Engine.coroutines.Add (co);
			}
			return co;
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;

		public Transform parent { get { return parentT; } }

		public Transform root { get { return parentT == null ? this : parentT.root; } }

		/// <summary>
		/// Sums the parents' local positions and ignores rotation and scale, which Unity applies.
		/// </summary>
		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public void SetParent (Transform p)
		{
			SetParent (p, true);
		}

		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentT != null) {
				parentT.children.Remove (this);
			} else {
				Engine.RemoveRoot (go);
			}
			parentT = p;
			if (p != null) {
				p.children.Add (this);
			} else {
				Engine.AddRoot (go);
			}
			if (worldPositionStays) {
				position = world;
			}
			if (go.activeInHierarchy) {
				Engine.Wake (go);
			}
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>
		/// Searches only direct children, by exact name; Unity's Transform.Find also accepts a path
		/// with slashes.
		/// </summary>
		public Transform Find (string n)
		{
			return children.Find (c => c.name == n);
		}

		public Transform FindChild (string n)
		{
			return Find (n);
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public class YieldInstruction
	{
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped; Unity keeps them as min and max.
		/// </summary>
		public RangeAttribute (float min, float max)
		{
		}
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName, int order)
		{
		}
	}
}
