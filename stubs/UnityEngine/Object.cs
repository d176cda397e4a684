// Stands in for Unity's engine (UnityEngine): the object model, components, behaviours, coroutines and attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		string objectName = "";
		internal bool destroyed;

		public Object()
		{
			if (this is GameObject)
				Host.gameObjects.Add((GameObject)this);
			else if (!(this is Component))
				Host.assets.Add(this);
		}

		public virtual string name
		{
			// The name stays readable after the object is destroyed; in Unity, reading a destroyed
			// object's name throws a MissingReferenceException.
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID()
		{
			return id;
		}

		internal static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool x = Alive(a), y = Alive(b);
			return x && y ? ReferenceEquals(a, b) : x == y;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return id;
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		internal Object Copy()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++nextId;
			Host.assets.Add(o);
			return o;
		}

		public static void Destroy(Object obj)
		{
			if (Alive(obj))
				Host.doomed.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Host.Kill(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (Alive(go))
				go.transform.root.gameObject.kept = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			if (typeof(Component).IsAssignableFrom(type))
			{
				foreach (GameObject go in Host.gameObjects)
				{
					if (go.activeInHierarchy)
						found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
				}
			}
			else
			{
				foreach (GameObject go in Host.gameObjects)
				{
					if (go.activeInHierarchy && type.IsInstanceOfType(go))
						found.Add(go);
				}
				found.AddRange(Host.assets.FindAll(o => Alive(o) && type.IsInstanceOfType(o)));
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			return Host.Clone(original, null, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone(original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab, kept, self = true;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag is assigned that is not
		/// defined in its tag manager.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// There is no range check here; Unity accepts only layers 0 to 31 and logs an error for
		/// anything else.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
		}

		public Transform transform { get; private set; }

		public bool activeSelf
		{
			get { return self; }
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && self && (transform.parentTransform == null ? !prefab : transform.parentTransform.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return self; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (destroyed || self == value)
				return;
			self = value;
			Host.Refresh(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (Host.building != null)
			{
				c.pending = true;
				Host.building.Add(c);
			}
			else
				c.Sync();
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T[] GetComponents<T>() where T : Component
		{
			return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c);
		}

		public Component[] GetComponents(Type type)
		{
			return components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			Collect(this, type, includeInactive, found);
			return found.ToArray();
		}

		static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
		{
			if (!go.self && !includeInactive)
				return;
			found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, type, includeInactive, found);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>())
				received |= Host.Send(b, methodName, null);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal bool pending;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>() where T : Component
		{
			return gameObject.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return gameObject.GetComponentsInChildren(type, includeInactive);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			gameObject.BroadcastMessage(methodName, options);
		}

		// lifecycle: brings the component in line with its enabled and active state
		internal virtual void Sync()
		{
		}

		internal virtual void Kill()
		{
		}
	}

	public class Behaviour : Component
	{
		internal bool on = true, awoken, live;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				Sync();
			}
		}

		internal override void Sync()
		{
			if (pending || destroyed)
				return;
			bool active = gameObject.activeInHierarchy;
			if (active && !awoken)
			{
				awoken = true;
				Awoken();
				active = !destroyed && gameObject.activeInHierarchy;
			}
			if (!active)
				Halt();
			bool now = active && on;
			if (now == live)
				return;
			live = now;
			if (now)
				Enabled();
			else
				Disabled();
		}

		internal override void Kill()
		{
			if (live)
			{
				live = false;
				Disabled();
			}
			Halt();
		}

		internal virtual void Awoken() { }
		internal virtual void Enabled() { }
		internal virtual void Disabled() { }
		internal virtual void Halt() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> routines = new List<Coroutine>();
		internal bool started;

		internal override void Awoken() { Host.Send(this, "Awake", null); }
		internal override void Enabled() { Host.Send(this, "OnEnable", null); }
		internal override void Disabled() { Host.Send(this, "OnDisable", null); }
		internal override void Halt() { StopAllCoroutines(); }

		internal override void Kill()
		{
			base.Kill();
			if (awoken)
				Host.Send(this, "OnDestroy", null);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Run(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			System.Reflection.MethodInfo m = Host.Method(GetType(), methodName, 0);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Run((IEnumerator)Host.Call(m, this, null), methodName);
		}

		Coroutine Run(IEnumerator routine, string methodName)
		{
			if (destroyed)
				return null;
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(routine, methodName);
			routines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in routines.FindAll(c => c.name == methodName))
			{
				c.done = true;
				routines.Remove(c);
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in routines)
				c.done = true;
			routines.Clear();
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Invocation { target = this, method = methodName, at = Host.time + time });
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal Coroutine waitFor;
		internal double until;
		internal int frame;

		internal Coroutine(IEnumerator routine, string name)
		{
			this.routine = routine;
			this.name = name;
		}

		internal bool Ready
		{
			get { return !done && frame != Host.frame && (waitFor == null || waitFor.done) && Host.time >= until - 1e-6; }
		}

		internal void Step()
		{
			frame = Host.frame;
			if (done)
				return;
			if (routine == null || !routine.MoveNext())
			{
				done = true;
				return;
			}
			object y = routine.Current;
			waitFor = y as Coroutine;
			until = y is WaitForSeconds ? Host.time + ((WaitForSeconds)y).seconds : 0;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is dropped; in Unity it sets the entry under the editor's Add Component
		/// menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}
}
