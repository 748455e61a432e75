// Stand-in for the Unity engine's player loop, plain physics and scene loading, stepped one frame at a time by the start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// a fixed 30 frames a second, where Unity's frame time follows the device.
		/// </summary>
		public const float frame = 1 / 30f;
		public static List<GameObject> objects = new List<GameObject>();
		internal static bool reload;
		static Action loader;
		static double clock;
		static int frames;
		static List<Routine> routines = new List<Routine>();
		static List<KeyValuePair<GameObject, double>> doomed = new List<KeyValuePair<GameObject, double>>();
		static HashSet<long> touching = new HashSet<long>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double until;
			public int frame;
		}

		// takes every object out and builds the scene again; Application.LoadLevel(0) comes back here
		public static void load (Action scene) {
			loader = scene;
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			touching.Clear();
			reload = false;
			loader();
		}

		// a prefab is not in the scene: it neither runs nor collides, its copies do
		public static void prefab (GameObject o) {
			foreach (GameObject part in tree(o)) objects.Remove(part);
		}

		public static void step () {
			Time.deltaTime = frame * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			frames++;
			List<MonoBehaviour> scripts = running();
			foreach (MonoBehaviour s in scripts)
				if (!s.started) {
					s.started = true;
					call(s, "Start");
				}
			foreach (MonoBehaviour s in scripts) call(s, "Update");
			foreach (MonoBehaviour s in scripts) call(s, "LateUpdate");
			resume();
			physics();
			sweep();
			Input.clear();
			if (reload) load(loader);
		}

		// the app went to the background
		public static void background () {
			// only OnApplicationPause(true) is sent; Unity also sends false when the app returns.
			foreach (MonoBehaviour s in running()) call(s, "OnApplicationPause", true);
		}

		static List<MonoBehaviour> running () {
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject o in objects)
				if (o.live)
					foreach (Component c in o.components)
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) scripts.Add((MonoBehaviour)c);
			return scripts;
		}

		// messages are found by their names; one that returns IEnumerator runs as a coroutine
		static void call (MonoBehaviour s, string message, params object[] args) {
			MethodInfo m = s.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (s.gone || m == null || m.GetParameters().Length != args.Length) return;
			IEnumerator routine = m.Invoke(s, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
			if (routine != null) start_coroutine(s, routine);
		}

		static void send (GameObject o, string message, object arg) {
			foreach (Component c in o.components.ToArray())
				if (c is MonoBehaviour) call((MonoBehaviour)c, message, arg);
		}

		internal static void start_coroutine (MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine();
			r.owner = owner;
			r.steps = steps;
			if (advance(r)) routines.Add(r);
		}

		// WaitForSeconds counts scaled time
		static bool advance (Routine r) {
			if (!r.steps.MoveNext()) return false;
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.until = clock + (wait == null ? 0 : wait.seconds);
			r.frame = frames;
			return true;
		}

		static void resume () {
			foreach (Routine r in routines.ToArray())
				if (r.owner == null || !r.owner.gameObject.live) routines.Remove(r);
				else if (r.frame < frames && clock + 1e-9 >= r.until && !advance(r)) routines.Remove(r);
		}

		/// <summary>
		/// each rigidbody moves only by its velocity, with no gravity, unlike a Unity Rigidbody,
		/// which falls under gravity by default.
		/// </summary>
		static void physics () {
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject o in objects)
				if (o.live)
					foreach (Component c in o.components)
						if (c is BoxCollider) boxes.Add((BoxCollider)c);
			foreach (GameObject o in objects)
				if (o.live && o.rigidbody != null) o.transform.position = o.transform.position + o.rigidbody.velocity * Time.deltaTime;
			HashSet<long> now = new HashSet<long>();
			foreach (BoxCollider a in boxes)
				if (a.rigidbody != null)
					foreach (BoxCollider b in boxes)
						if (a.transform.root != b.transform.root && overlap(a, b) && now.Add(pair(a, b)) && !touching.Contains(pair(a, b)))
							touch(a, b);
			touching = now;
		}

		/// <summary>
		/// boxes are axis-aligned and centred on the transform, ignoring rotation and the
		/// collider's centre, while Unity's box turns with its object.
		/// </summary>
		static bool overlap (BoxCollider a, BoxCollider b) {
			Vector3 d = a.transform.position - b.transform.position;
			return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
		}

		static long pair (Object a, Object b) {
			return (long)Math.Min(a.id, b.id) << 32 | (long)Math.Max(a.id, b.id);
		}

		/// <summary>
		/// only enter messages are sent; Unity also sends stay and exit messages.
		/// </summary>
		static void touch (Collider a, Collider b) {
			if (a.isTrigger || b.isTrigger) {
				send(a.gameObject, "OnTriggerEnter", b);
				send(b.gameObject, "OnTriggerEnter", a);
			}
			else {
				send(a.gameObject, "OnCollisionEnter", new Collision());
				send(b.gameObject, "OnCollisionEnter", new Collision());
			}
		}

		internal static void destroy (GameObject o, float delay) {
			doomed.Add(new KeyValuePair<GameObject, double>(o, clock + delay));
		}

		// destroyed objects leave at the end of the frame
		static void sweep () {
			foreach (KeyValuePair<GameObject, double> d in doomed.ToArray())
				if (clock + 1e-9 >= d.Value) {
					doomed.Remove(d);
					foreach (GameObject part in tree(d.Key)) {
						part.destroyed = true;
						objects.Remove(part);
					}
					d.Key.transform.parent = null;
				}
		}

		static List<GameObject> tree (GameObject o) {
			List<GameObject> all = new List<GameObject>();
			all.Add(o);
			foreach (Transform child in o.transform) all.AddRange(tree(child.gameObject));
			return all;
		}

		// a copy with its children and components; a reference into the copied hierarchy points into the copy
		internal static GameObject copy (GameObject original) {
			Dictionary<Object, Object> twins = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = copy_tree(original, null, twins);
			root.name = original.name + "(Clone)";
			foreach (Object twin in twins.Values)
				if (twin is Component && !(twin is Transform)) relink(twin, twins);
			return root;
		}

		static GameObject copy_tree (GameObject o, Transform parent, Dictionary<Object, Object> twins) {
			GameObject twin = new GameObject(o.name);
			twin.tag = o.tag;
			twin.active = o.active;
			twin.transform.parent = parent;
			twin.transform.localPosition = o.transform.localPosition;
			twin.transform.eulerAngles = o.transform.eulerAngles;
			twins[o] = twin;
			twins[o.transform] = twin.transform;
			foreach (Component c in o.components)
				if (!(c is Transform)) {
					Component part = (Component)c.copy();
					twin.components.Add(part);
					twins[c] = part;
					if (part is MonoBehaviour) ((MonoBehaviour)part).started = false;
				}
			foreach (Transform child in o.transform) copy_tree(child.gameObject, twin.transform, twins);
			return twin;
		}

		static void relink (Object part, Dictionary<Object, Object> twins) {
			for (Type t = part.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(part);
					if (value is Array) {
						Array list = (Array)((Array)value).Clone();
						for (int i = 0; i < list.Length; i++) list.SetValue(twin_of(list.GetValue(i), twins), i);
						f.SetValue(part, list);
					}
					else f.SetValue(part, twin_of(value, twins));
				}
		}

		static object twin_of (object value, Dictionary<Object, Object> twins) {
			Object twin;
			if (value is Object && twins.TryGetValue((Object)value, out twin)) return twin;
			return value;
		}
	}
}
