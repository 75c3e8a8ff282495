// Stand-in for the Unity player itself (the one class here that is not Unity's API): it holds the
// one scene, runs frames in Unity's order, loads levels from Scenes and feeds Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// Builds each level by name, as its scene file would.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();
		static int frameCount;
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static void Join(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
		}

		// Takes an object and its children out of the scene: never updated or found, only copied.
		public static void Prefab(GameObject go)
		{
			foreach (GameObject g in Tree(go)) { g.inScene = false; objects.Remove(g); }
		}

		static List<GameObject> Tree(GameObject go)
		{
			List<GameObject> all = new List<GameObject> { go };
			foreach (Transform c in go.transform.children) all.AddRange(Tree(c.gameObject));
			return all;
		}

		// The empty scene, time and input; PlayerPrefs stay, as on disk.
		public static void Clear()
		{
			foreach (GameObject go in objects.ToArray()) Remove(go);
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			contacts.Clear();
			frameCount = 0;
			Time.now = 0;
			Time.deltaTime = Time.unscaledDeltaTime = 0;
			Time.timeScale = 1;
			Input.held = Input.wasHeld = false;
			Input.keys.Clear();
			Input.mousePosition = Vector3.zero;
			Application.levelToLoad = null;
			Application.loadedLevelName = "";
		}

		public static void Pointer(float x, float y, bool held)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.held = held;
		}

		public static void Key(string name, bool held)
		{
			if (held) Input.keys.Add(name); else Input.keys.Remove(name);
		}

		public static void Run(float seconds, float dt = 1 / 60f)
		{
			for (int i = (int)Math.Round(seconds / dt); i > 0; i--) Frame(dt);
		}

		public static void Frame(float dt = 1 / 60f)
		{
			frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.unscaledDeltaTime = dt;
			Time.now += Time.deltaTime;
			foreach (Component c in Live()) Awake(c);
			foreach (Component c in Live())
				if (c is MonoBehaviour && !c.started && c.owner.inScene) { c.started = true; Call(c, "Start"); }
			// Physics runs once per frame with the frame's own time step; Unity steps it at a
			// fixed interval, zero or several times a frame.
			PhysicsStep(Time.deltaTime);
			foreach (Component c in Live()) if (c.started && c.owner.inScene) Call(c, "Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (co.frame < frameCount && co.wakeAt <= Time.now + 1e-6) Step(co);
			foreach (Component c in Live())
				if (c is Animation a && a.playing && c.owner.inScene) a.Advance(Time.deltaTime);
			// One OnGUI call a frame; Unity calls it at least twice a frame, for layout and
			// repaint, and again for each input event.
			foreach (Component c in Live()) if (c.started && c.owner.inScene) Call(c, "OnGUI");
			foreach (GameObject go in destroyQueue.ToArray()) Remove(go);
			destroyQueue.Clear();
			Input.wasHeld = Input.held;
			string level = Application.levelToLoad;
			if (level == null) return;
			Application.levelToLoad = null;
			foreach (GameObject go in objects.ToArray()) if (!Kept(go)) Remove(go);
			Application.loadedLevelName = level;
			// A name not registered throws KeyNotFoundException here; Unity only logs that the
			// level could not be loaded.
			Scenes[level]();
		}

		static bool Kept(GameObject go)
		{
			for (Transform t = go.transform; t; t = t.parent) if (t.gameObject.keep) return true;
			return false;
		}

		static List<Component> Live()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject go in objects) all.AddRange(go.components);
			return all;
		}

		static void Remove(GameObject go)
		{
			foreach (GameObject g in Tree(go))
			{
				g.inScene = false;
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
			coroutines.RemoveAll(co => co.owner.destroyed);
			if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
		}

		static void Awake(Component c)
		{
			if (c.awake) return;
			c.awake = true;
			if (c is MonoBehaviour) { Call(c, "Awake"); Call(c, "Main"); }
			if (c is Animation a && a.playAutomatically && a.clip) a.Play(a.clip.name);
		}

		// A lifecycle method without parameters, where the class has one; an IEnumerator runs as a
		// coroutine. An exception is logged and the frame goes on, as in Unity.
		static void Call(Component c, string method)
		{
			MethodInfo m = c.GetType().GetMethod(method, AnyInstance, null, Type.EmptyTypes, null);
			if (m != null) Invoke((MonoBehaviour)c, m, new object[0]);
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				if (m.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		// Calls the method on every MonoBehaviour of the object; one with no parameter is called
		// without the value.
		internal static bool Send(GameObject go, string method, object value, bool hasValue)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				MethodInfo[] found = c.GetType().GetMethods(AnyInstance).Where(m => m.Name == method && m.GetParameters().Length <= 1).ToArray();
				if (found.Length == 0) continue;
				MethodInfo chosen = found.FirstOrDefault(m => m.GetParameters().Length == (hasValue ? 1 : 0)) ?? found[0];
				object[] args = new object[0];
				if (chosen.GetParameters().Length == 1)
				{
					Type t = chosen.GetParameters()[0].ParameterType;
					object arg = value;
					if (arg != null && !t.IsInstanceOfType(arg) && arg is IConvertible) arg = Convert.ChangeType(arg, t);
					args = new object[] { arg };
				}
				received = true;
				Invoke((MonoBehaviour)c, chosen, args);
			}
			return received;
		}

		internal static void NoReceiver(string method)
		{
			Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		internal static void Step(Coroutine co)
		{
			coroutines.Remove(co);
			try
			{
				if (!co.routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return;
			}
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.wakeAt = wait != null ? Time.now + wait.seconds : -1;
			co.frame = frameCount;
			coroutines.Add(co);
		}

		internal static GameObject Clone(GameObject source, Vector3? position, Quaternion? rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, null, map);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localRotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			List<GameObject> tree = Tree(root);
			foreach (GameObject go in tree) Join(go);
			foreach (GameObject go in tree) foreach (Component c in go.components) Awake(c);
			return root;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.owner = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Fields as serialized: references into the copied hierarchy point at the copies; a
		// UnityScript Array is not serialized and keeps the new object's own value.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Private fields are copied too; Unity's Instantiate copies only serialized fields,
			// leaving private ones without SerializeField at their defaults.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(UnityScript.Lang.Array).IsAssignableFrom(f.FieldType)) continue;
					object v = f.GetValue(from);
					Object mapped;
					if (v is Object o && map.TryGetValue(o, out mapped)) v = mapped;
					else if (v is System.Array arr) v = arr.Clone();
					f.SetValue(to, v);
				}
		}

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is Collider col && col.enabled && go.inScene) yield return col;
		}

		// Moves each Rigidbody, then sends trigger and collision messages for overlapping boxes.
		static void PhysicsStep(float dt)
		{
			foreach (Component c in Live())
				if (c is Rigidbody rb)
				{
					// Velocity and drag only: no gravity, and nothing pushes overlapping solid
					// boxes apart, unlike Unity's Rigidbody.
					rb.transform.position = rb.transform.position + rb.velocity * dt;
					rb.velocity = rb.velocity * Math.Max(0, 1 - rb.drag * dt);
				}
			List<Collider> cols = Colliders().ToList();
			Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (a.owner == b.owner || !a.enabled || !b.enabled || !Physics.Overlap(a, b)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Triggers report here even when neither side has a Rigidbody; Unity sends
					// trigger messages only when at least one does.
					if (!trigger && !a.rigidbody && !b.rigidbody) continue;
					bool was = contacts.ContainsKey((a, b));
					now[(a, b)] = trigger;
					if (trigger)
					{
						string msg = was ? "OnTriggerStay" : "OnTriggerEnter";
						Send(a.owner, msg, b, true);
						Send(b.owner, msg, a, true);
					}
					else
					{
						string msg = was ? "OnCollisionStay" : "OnCollisionEnter";
						Send(a.owner, msg, new Collision { gameObject = b.owner }, true);
						Send(b.owner, msg, new Collision { gameObject = a.owner }, true);
					}
				}
			// Only trigger pairs get an exit message; Unity also sends OnCollisionExit when a
			// solid contact ends.
			foreach (KeyValuePair<(Collider, Collider), bool> pair in contacts)
			{
				Collider a = pair.Key.Item1, b = pair.Key.Item2;
				if (!pair.Value || now.ContainsKey(pair.Key) || !a.owner.inScene || !b.owner.inScene) continue;
				Send(a.owner, "OnTriggerExit", b, true);
				Send(b.owner, "OnTriggerExit", a, true);
			}
			contacts = now;
		}
	}
}
