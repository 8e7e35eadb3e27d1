// Stand-in for the Unity player loop: it loads scenes that the host builds, copies prefabs, runs
// frames in Unity's order (Start, FixedUpdate with the physics step, Update, coroutines and Invoke,
// LateUpdate, OnGUI, end of frame) and takes the host's input. Not Unity; plain code for the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string scene = "";
		public static int frame, errors;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Action> later = new List<Action>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(MonoBehaviour owner, string method, float at)> timers = new List<(MonoBehaviour, string, float)>();
		internal static bool building;
		internal static string loading;
		static int steps;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Destroys what DontDestroyOnLoad did not keep, builds the scene, then wakes it.
		public static void Load(string name) {
			foreach (var g in objects.ToArray()) if (g.transform.parent is null && !g.keep) Remove(g);
			scene = name;
			int first = objects.Count;
			building = true;
			try { scenes[name](); } finally { building = false; }
			foreach (var g in objects.Skip(first).ToArray()) if (g.transform.parent is null && g.activeSelf) Toggle(g, true, true);
		}

		public static void Run(float seconds) {
			for (int i = Mathf.RoundToInt(seconds * 60); i > 0; i--) Frame();
		}

		public static void Key(KeyCode key) {
			Input.down.Add(key);
			Frame();
		}

		public static void Mouse(float x, float y, bool press, bool release) {
			Input.mousePosition = new Vector3(x, y, 0);
			Input.press = press;
			Input.release = release;
			Frame();
		}

		public static void Click(string text) {
			GUI.clicked.Add(text);
			Frame();
		}

		public static void Broadcast(string method, object value) {
			foreach (var m in Live<MonoBehaviour>().ToArray()) Call(m, method, value);
		}

		// Runs an action of the host's, such as a button's handler, writing its exception to stderr as Unity would.
		public static void Safe(Action a) {
			try { a(); } catch (Exception e) { Fail(e); }
		}

		public static void Frame() {
			foreach (var a in later.ToArray()) {
				later.Remove(a);
				Safe(a);
			}
			var live = Live<MonoBehaviour>().Where(m => m.awake && m.enabled).ToList();
			foreach (var m in live) if (!m.started && Alive(m)) { m.started = true; Call(m, "Start"); }
			while (steps * Time.fixedDeltaTime <= Time.time + 0.0001f) {
				steps++;
				Each(live, "FixedUpdate");
				Step();
			}
			Each(live, "Update");
			Resume(false);
			foreach (var t in timers.ToArray()) if (t.at <= Time.time + 0.0001f) {
				timers.Remove(t);
				if (t.owner) Call(t.owner, t.method);
			}
			Each(live, "LateUpdate");
			GUI.shown.Clear();
			Each(live, "OnGUI");
			GUI.clicked.Clear();
			Resume(true);
			foreach (var o in doomed.ToArray()) Remove(o);
			doomed.Clear();
			if (loading != null) { var s = loading; loading = null; Load(s); }
			Input.down.Clear();
			Input.press = Input.release = false;
			frame++;
		}

		internal static IEnumerable<T> Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>());
		static bool Alive(MonoBehaviour m) => m && m.enabled && m.gameObject.activeInHierarchy;

		static void Each(List<MonoBehaviour> live, string method) {
			foreach (var m in live) if (m.started && Alive(m)) Call(m, method);
		}

		internal static void Wake(MonoBehaviour m) {
			if (!m.awake) { m.awake = true; Call(m, "Awake"); }
			if (m.gameObject.activeInHierarchy) Call(m, "OnEnable");
		}

		// Awake and OnEnable, or OnDisable, for each script below g that the change reaches.
		internal static void Toggle(GameObject g, bool on, bool root) {
			if (!root && !g.self) return;
			foreach (var m in g.comps.OfType<MonoBehaviour>().ToArray()) {
				if (on && g.activeInHierarchy) Wake(m);
				else if (!on && m.awake) Call(m, "OnDisable");
			}
			foreach (var t in g.transform.children.ToArray()) Toggle(t.gameObject, on, false);
		}

		static void Remove(Object o) {
			if (o is GameObject g) {
				if (g.activeInHierarchy) Toggle(g, false, true);
				g.transform.parent?.children.Remove(g.transform);
				Bury(g);
			} else if (o is Component c) {
				c.gameObject.comps.Remove(c);
				c.gone = true;
			}
		}

		static void Bury(GameObject g) {
			g.gone = true;
			objects.Remove(g);
			foreach (var t in g.transform.children) Bury(t.gameObject);
		}

		// Calls a script's method by name, private ones included; an exception goes to stderr.
		internal static object Call(MonoBehaviour m, string method, object value = null) {
			var key = (m.GetType(), method);
			if (!methods.TryGetValue(key, out var mi)) {
				for (var t = m.GetType(); mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == method);
				methods[key] = mi;
			}
			if (mi == null) return null;
			try {
				return mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Fail(e.InnerException);
				return null;
			}
		}

		static void Fail(Exception e) {
			errors++;
			Console.Error.WriteLine(e);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine) {
			var c = new Coroutine { owner = owner, routine = routine };
			if (routine != null && owner.gameObject.activeInHierarchy && Next(c, false)) routines.Add(c);
			return c;
		}

		static void Resume(bool endOfFrame) {
			foreach (var c in routines.ToArray()) {
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
				else if (c.endOfFrame == endOfFrame && frame >= c.frame && Time.time >= c.until - 0.0001f && !Next(c, endOfFrame)) routines.Remove(c);
			}
		}

		// Runs a coroutine to its next yield and notes when it may go on.
		static bool Next(Coroutine c, bool endOfFrame) {
			try {
				if (!c.routine.MoveNext()) return false;
			} catch (Exception e) {
				Fail(e);
				return false;
			}
			c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
			c.frame = c.endOfFrame && !endOfFrame ? frame : frame + 1;
			c.until = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			return true;
		}

		// Plain physics: bodies move by velocity and gravity unless MovePosition placed them, then
		// each pair of colliders that begins to overlap meets: triggers with triggers, solids with solids.
		static void Step() {
			float dt = Time.fixedDeltaTime;
			foreach (var b in Live<Rigidbody>().ToArray()) {
				if (b.moveTo != null) b.transform.position = b.moveTo.Value;
				else if (!b.isKinematic) {
					// Gravity here is a fixed 9.81 downward on every non-kinematic body; Unity
					// uses Physics.gravity and each body's useGravity.
					b.velocity = (b.velocity + (b.force + new Vector3(0, -9.81f, 0)) * dt) * Math.Max(0, 1 - b.drag * dt);
					b.transform.position += b.velocity * dt;
				}
				b.moveTo = null;
				b.force = Vector3.zero;
			}
			var cs = Live<Collider>().Where(c => c.enabled).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Length; i++) for (int j = i + 1; j < cs.Length; j++) {
				Collider a = cs[i], b = cs[j];
				Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
				// Unlike Unity, the test ignores rotation, needs no Rigidbody, never lets a
				// trigger meet a solid, and sends only Enter messages: no Stay or Exit, and bodies
				// are not pushed apart.
				if (a.isTrigger != b.isTrigger || Math.Abs(d.x) >= s.x || Math.Abs(d.y) >= s.y || Math.Abs(d.z) >= s.z) continue;
				now.Add((a, b));
				if (touching.Contains((a, b))) continue;
				if (a.isTrigger) {
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				} else {
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
			touching = now;
		}

		// Instantiate: copies the hierarchy, the scripts' public and [SerializeField] fields, arrays
		// and lists as new containers, and points references inside the copy at their copies.
		internal static GameObject Copy(GameObject original, (Vector3, Quaternion)? at) {
			var map = new Dictionary<Object, Object>();
			bool was = building;
			building = true;
			var root = Clone(original, map);
			foreach (var (o, n) in map) {
				if (o is Transform || !(o is Component)) continue;
				for (var t = o.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.IsPublic || f.IsDefined(typeof(SerializeField))) f.SetValue(n, Map(f.GetValue(o), map));
			}
			building = was;
			root.name = original.name + "(Clone)";
			if (at != null) {
				root.transform.position = at.Value.Item1;
				root.transform.rotation = at.Value.Item2;
			}
			if (!building && root.activeSelf) Toggle(root, true, true);
			return root;
		}

		static GameObject Clone(GameObject o, Dictionary<Object, Object> map) {
			var g = new GameObject(o.name) { tag = o.tag, self = o.self };
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.lp = o.transform.lp;
			g.transform.le = o.transform.le;
			g.transform.ls = o.transform.ls;
			foreach (var c in o.comps) if (!(c is Transform)) map[c] = g.AddComponent(c.GetType());
			foreach (var t in o.transform.children) {
				var k = Clone(t.gameObject, map).transform;
				k.par = g.transform;
				g.transform.children.Add(k);
			}
			return g;
		}

		static object Map(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array a) {
				var b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Map(a.GetValue(i), map), i);
				return b;
			}
			if (v is IList l && v.GetType().IsGenericType) {
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l) n.Add(Map(x, map));
				return n;
			}
			// Other field values, including instances of [Serializable] classes, are shared with
			// the original here, while Unity's Instantiate copies them by value.
			return v;
		}
	}
}
