// Stand-in for the Unity engine (UnityEngine): the object hierarchy, components and the
// MonoBehaviour lifecycle. Plain, but real where the game reads back what it wrote.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Object
	{
		public string name = "";
		internal bool destroyed;

		/// <summary>
		/// A zero delay destroys the object at once here, so it equals null right after the call,
		/// while Unity waits until the current Update loop ends; no OnDestroy is ever sent.
		/// </summary>
		public static void Destroy(Object o, float t = 0f) { EngineLoop.destroy_later(o, t); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject;
			if (source == null) return original;
			GameObject copy = source.clone(null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool anull = ReferenceEquals(a, null) || a.destroyed;
			bool bnull = ReferenceEquals(b, null) || b.destroyed;
			if (anull || bnull) return anull && bnull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void call(string method)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) return;
			// As in Unity, an exception in a behaviour is logged and the frame goes on.
			try { m.Invoke(this, null); }
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
		}
	}

	public class GameObject : Object
	{
		public static readonly List<GameObject> roots = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		bool active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T found) return found;
			// When no component of type T is found, this stub adds one and returns it, where
			// Unity's GetComponent returns null.
			return AddComponent<T>();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public List<Component> GetComponents() { return new List<Component>(components); }

		internal GameObject clone(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				// A memberwise copy keeps reference fields pointing at the original objects, while
				// Unity's Instantiate redirects references inside the copied hierarchy to the
				// copies.
				Component cc = (Component)c.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
				cc.gameObject = copy;
				if (cc is MonoBehaviour mb) mb.started = false;
				copy.components.Add(cc);
			}
			if (parent != null) copy.transform.SetParent(parent);
			for (int i = 0; i < transform.childCount; i++)
				transform.GetChild(i).gameObject.clone(copy.transform);
			return copy;
		}
	}

	public class Transform : Component
	{
		Transform parent_t;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// World position here is the plain sum of local positions and ignores parent rotation
			// and scale, which Unity applies.
			get { return parent_t == null ? localPosition : parent_t.position + localPosition; }
			set { localPosition = parent_t == null ? value : value - parent_t.position; }
		}

		public Transform parent
		{
			get { return parent_t; }
			set { SetParent(value); }
		}

		/// <summary>
		/// The local position is kept, so the world position moves with the new parent, while
		/// Unity's SetParent keeps the world position by default.
		/// </summary>
		public void SetParent(Transform p)
		{
			if (parent_t != null) parent_t.children.Remove(this);
			else GameObject.roots.Remove(gameObject);
			parent_t = p;
			if (p != null) p.children.Add(this);
			else GameObject.roots.Add(gameObject);
		}

		public int childCount { get { return children.Count; } }

		// The scene is not written: a child that the scene would hold is made on first use.
		public Transform GetChild(int i)
		{
			while (children.Count <= i)
				new GameObject(gameObject.name + "_child" + children.Count).transform.SetParent(this);
			return children[i];
		}

		internal void remove_child(Transform t) { children.Remove(t); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin;
		public Vector2 anchorMax = new Vector2(1f, 1f);
		public Vector2 offsetMin;
		public Vector2 offsetMax;
		public Vector2 sizeDelta;
		public Rect rect
		{
			get { return new Rect(0f, 0f, (anchorMax.x - anchorMin.x) * Screen.width + sizeDelta.x, (anchorMax.y - anchorMin.y) * Screen.height + sizeDelta.y); }
		}
	}

	// The frame loop of the Unity player: Start once, then Update, for every active behaviour.
	public static class EngineLoop
	{
		class Pending { public Object target; public float at; }
		static readonly List<Pending> pending = new List<Pending>();

		/// <summary>
		/// Only Start and Update are sent here, plus OnApplicationQuit from Quit; Awake, OnEnable,
		/// LateUpdate and Unity's other messages never run.
		/// </summary>
		public static void Frame(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject root in new List<GameObject>(GameObject.roots))
				collect(root, live);
			foreach (MonoBehaviour mb in live)
				if (!mb.started && !mb.destroyed) { mb.started = true; mb.call("Start"); }
			foreach (MonoBehaviour mb in live)
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) mb.call("Update");
			for (int i = pending.Count - 1; i >= 0; i--)
				if (pending[i].at <= Time.time) { destroy_now(pending[i].target); pending.RemoveAt(i); }
		}

		static void collect(GameObject go, List<MonoBehaviour> live)
		{
			if (!go.activeSelf || go.destroyed) return;
			foreach (Component c in go.GetComponents())
				if (c is MonoBehaviour mb && mb.enabled) live.Add(mb);
			for (int i = 0; i < go.transform.childCount; i++)
				collect(go.transform.GetChild(i).gameObject, live);
		}

		internal static void destroy_later(Object o, float t)
		{
			if (ReferenceEquals(o, null)) return;
			if (t <= 0f) destroy_now(o);
			else pending.Add(new Pending { target = o, at = Time.time + t });
		}

		static void destroy_now(Object o)
		{
			o.destroyed = true;
			if (o is GameObject go)
			{
				if (go.transform.parent != null) go.transform.parent.remove_child(go.transform);
				else GameObject.roots.Remove(go);
				foreach (Component c in go.GetComponents()) c.destroyed = true;
			}
		}

		// Application quit: behaviours get OnApplicationQuit.
		public static void Quit()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject root in new List<GameObject>(GameObject.roots))
				collect(root, live);
			foreach (MonoBehaviour mb in live) mb.call("OnApplicationQuit");
		}

		public static void Reset()
		{
			GameObject.roots.Clear();
			pending.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Camera.main = null;
		}
	}
}
