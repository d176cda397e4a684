// Stands in for Unity's engine (UnityEngine): the player loop. Host is the small host-facing part (not Unity's):
// it runs frames, sets the screen and fingers, registers scenes and builds them as Unity loads a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal struct Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double at;
		}

		internal static List<GameObject> gameObjects = new List<GameObject>();
		internal static List<Object> assets = new List<Object>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Component> building;
		internal static int frame;
		internal static double time, realtime;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool inFrame, quiet;

		// destroys every object at once (kept ones and prefabs too) and starts afresh
		public static void Reset()
		{
			quiet = true;
			try
			{
				foreach (GameObject go in gameObjects.ToArray())
				{
					if (go.transform.parentTransform == null)
						Kill(go);
				}
				foreach (Object o in assets)
					o.destroyed = true;
			}
			finally
			{
				quiet = false;
			}
			gameObjects.Clear();
			assets.Clear();
			doomed.Clear();
			invokes.Clear();
			contacts.Clear();
			scenes.Clear();
			building = null;
			inFrame = false;
			frame = 0;
			time = realtime = 0;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			PlayerPrefs.DeleteAll();
			Input.Clear();
			TouchScreenKeyboard.lastOpened = null;
			SetScreen(640, 960);
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void Build(Action build)
		{
			RunBuild(build);
			if (!inFrame)
				Flush();
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void FingerDown(int fingerId, float x, float y)
		{
			Input.FingerDown(fingerId, x, y);
		}

		// the finger lifts, or the system cancels its touch
		public static void FingerUp(int fingerId, bool canceled = false)
		{
			Input.FingerUp(fingerId, canceled);
		}

		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		public static void Frame(float seconds)
		{
			inFrame = true;
			try
			{
				frame++;
				realtime += seconds;
				Time.deltaTime = seconds * Time.timeScale;
				time += Time.deltaTime;
				Input.NextFrame();
				foreach (MonoBehaviour b in Behaviours())
				{
					if (b.live && !b.started)
						Begin(b);
				}
				// FixedUpdate runs exactly once per Frame, whatever seconds is; Unity calls it
				// zero or more times per frame, at its fixed timestep.
				Each("FixedUpdate");
				Each("Update");
				foreach (Invocation call in invokes.ToArray())
				{
					if (call.at <= time + 1e-6)
					{
						invokes.Remove(call);
						if (call.target && !Send(call.target, call.method, null))
							Debug.LogError("Trying to Invoke method: " + call.target.GetType().Name + "." + call.method + " couldn't be called.");
					}
				}
				foreach (MonoBehaviour b in Behaviours())
				{
					foreach (Coroutine c in b.routines.ToArray())
					{
						if (c.Ready)
							c.Step();
					}
					b.routines.RemoveAll(c => c.done);
				}
				Each("LateUpdate");
				Each("OnGUI");
				// Trigger messages are sent here, after OnGUI, and need no Rigidbody. Unity sends
				// them from its physics step right after FixedUpdate, and only when one of the
				// pair has a Rigidbody.
				Triggers();
				Flush();
			}
			finally
			{
				inFrame = false;
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in gameObjects)
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						if (c is MonoBehaviour)
							list.Add((MonoBehaviour)c);
					}
				}
			}
			return list;
		}

		static void Begin(MonoBehaviour b)
		{
			b.started = true;
			Send(b, "Start", null);
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.live && !b.started)
					Begin(b);
				if (b.live)
					Send(b, message, null);
			}
		}

		// overlapping colliders where one is a trigger (not on one object or its own children)
		static void Triggers()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in gameObjects)
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						if (c is Collider && ((Collider)c).enabled)
							colliders.Add((Collider)c);
					}
				}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Overlap is judged on axis-aligned bounds only, so colliders whose boxes
					// touch count even where their shapes would not; Unity tests the real shapes.
					if ((a.isTrigger || b.isTrigger) && !Related(a.transform, b.transform) && a.bounds.Intersects(b.bounds))
						now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
				}
			}
			foreach ((Collider, Collider) pair in now)
				Touch(pair, contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider, Collider) pair in contacts)
			{
				if (!now.Contains(pair))
					Touch(pair, "OnTriggerExit");
			}
			contacts = now;
		}

		static bool Related(Transform a, Transform b)
		{
			for (Transform t = a; t != null; t = t.parentTransform)
			{
				if (t == b)
					return true;
			}
			for (Transform t = b; t != null; t = t.parentTransform)
			{
				if (t == a)
					return true;
			}
			return false;
		}

		static void Touch((Collider, Collider) pair, string message)
		{
			Tell(pair.Item1, message, pair.Item2);
			Tell(pair.Item2, message, pair.Item1);
		}

		static void Tell(Collider to, string message, Collider other)
		{
			if (!to || !to.gameObject.activeInHierarchy)
				return;
			foreach (Component c in to.gameObject.components.ToArray())
			{
				if (c is MonoBehaviour && c)
					Send((MonoBehaviour)c, message, other);
			}
		}

		// Destroy takes effect here, at the end of the frame
		static void Flush()
		{
			while (doomed.Count > 0)
			{
				Object[] list = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in list)
					Kill(o);
			}
			gameObjects.RemoveAll(go => go.destroyed);
			assets.RemoveAll(o => o.destroyed);
		}

		internal static void Kill(Object o)
		{
			if (!o)
				return;
			GameObject go = o as GameObject;
			Component component = o as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
					Kill(child.gameObject);
				foreach (Component c in go.components.ToArray())
					c.Kill();
				go.transform.SetParentQuietly(null);
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			else if (component != null)
			{
				if (component is Transform)
					return;
				component.Kill();
				component.gameObject.components.Remove(component);
			}
			o.destroyed = true;
		}

		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				c.Sync();
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		// components added while building get Awake/OnEnable once the build returns, in the order added
		static void RunBuild(Action build)
		{
			List<Component> outer = building, added = building = new List<Component>();
			try
			{
				build();
			}
			finally
			{
				building = outer;
				foreach (Component c in added)
				{
					if (outer != null)
						outer.Add(c);
					else
					{
						c.pending = false;
						c.Sync();
					}
				}
			}
		}

		internal static void Load(string name, bool additive)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered");
				return;
			}
			if (!additive)
			{
				foreach (GameObject go in gameObjects.ToArray())
				{
					if (go.transform.parentTransform == null && !go.kept && !go.prefab)
						Kill(go);
				}
				gameObjects.RemoveAll(go => go.destroyed);
			}
			Build(build);
		}

		// messages reach public, private and inherited methods by name
		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name, parameters), out m))
				return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (candidate.Name == name && candidate.GetParameters().Length == parameters)
					{
						m = candidate;
						break;
					}
				}
			}
			return methods[(type, name, parameters)] = m;
		}

		internal static object Call(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception) when (quiet)
			{
				return null;
			}
		}

		internal static bool Send(MonoBehaviour target, string name, object argument)
		{
			MethodInfo m = argument != null ? Method(target.GetType(), name, 1) : null;
			if (m == null || !m.GetParameters()[0].ParameterType.IsInstanceOfType(argument))
				m = Method(target.GetType(), name, 0);
			if (m == null)
				return false;
			IEnumerator routine = Call(m, target, m.GetParameters().Length == 1 ? new[] { argument } : null) as IEnumerator;
			if (routine != null)
				target.StartCoroutine(routine);
			return true;
		}

		// Instantiate: copies the object with its children and components; references inside the copy point at the copy
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null)
				return original.Copy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			RunBuild(() =>
			{
				GameObject copy = CopyTree(source, null, map);
				copy.name = source.name + "(Clone)";
				if (position != null)
				{
					copy.transform.position = position.Value;
					copy.transform.rotation = rotation;
				}
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
				}
			});
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.self = source.self;
			copy.transform.SetParentQuietly(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component k = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour)
					((Behaviour)k).on = ((Behaviour)c).on;
				map[c] = k;
				copy.Attach(k);
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					// Private fields are copied too. Unity's Instantiate carries only serialized
					// fields (public or [SerializeField]), so other private fields on a Unity copy
					// keep their initial values.
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !(v is Delegate) && Copyable(v))
						f.SetValue(to, CopyValue(v, map, depth));
				}
			}
		}

		// what Unity's serialisation carries: values, strings, objects, arrays, lists and [Serializable] classes
		static bool Copyable(object v)
		{
			Type t = v == null ? null : v.GetType();
			return t == null || t.IsValueType || v is string || v is Object || v is Array || v is IList || t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System.");
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			if (v == null || v is string || v.GetType().IsValueType || depth > 8)
				return v;
			Array array = v as Array;
			if (array != null && array.Rank == 1)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			object clone = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
			CopyFields(v, clone, v.GetType(), map, depth + 1);
			return clone;
		}
	}
}
