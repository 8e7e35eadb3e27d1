// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, coroutines): the scene's objects and their components, run by Host.
// It is not Unity; it holds only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool gone;
		internal virtual bool dead => gone;

		public static implicit operator bool(Object o) => !(o is null) && !o.dead;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !a && !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override string ToString() => name;

		public static void Destroy(Object o) { if (o) Host.doomed.Add(o); }
		public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).keep = true;
		public static Object FindObjectOfType(Type t) => Host.Live<Component>().FirstOrDefault(t.IsInstanceOfType);
		/// <summary>
		/// Only a GameObject can be copied here, so a Component fails the cast with
		/// InvalidCastException, whereas Unity's Instantiate copies a component's game object and
		/// returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) => Host.Copy((GameObject)original, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Copy((GameObject)original, (position, rotation));
	}

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool self = true, keep;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			comps.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf => self;
		public bool activeInHierarchy => self && !gone && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public bool CompareTag(string t) => tag == t;
		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type t) {
			var c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			comps.Add(c);
			if (!Host.building && activeInHierarchy && c is MonoBehaviour m) Host.Wake(m);
			return c;
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			self = value;
			if (!Host.building && was != activeInHierarchy) Host.Toggle(this, value, true);
		}

		/// <summary>
		/// Only a whole-name match is found here, unlike Unity, whose Find also takes a
		/// '/'-separated path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public void SendMessage(string method, object value = null) {
			if (activeInHierarchy) foreach (var m in comps.OfType<MonoBehaviour>().ToArray()) Host.Call(m, method, value);
		}

		public void BroadcastMessage(string method) {
			SendMessage(method);
			foreach (var t in transform.children.ToArray()) t.gameObject.BroadcastMessage(method);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal override bool dead => gone || gameObject.gone;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string t) => gameObject.CompareTag(t);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Host.Start(this, routine);
		public Coroutine StartCoroutine(string method, object value = null) => Host.Start(this, Host.Call(this, method, value) as IEnumerator);
		public void Invoke(string method, float time) => Host.timers.Add((this, method, Time.time + time));
		public static void print(object message) => Debug.Log(message);
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float until;
		internal bool endOfFrame;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public struct Quaternion {
		public Vector3 eulerAngles { get; set; }
		public static Quaternion identity => new Quaternion();
	}

	public class Transform : Component {
		internal Vector3 lp, le, ls = Vector3.one;
		internal Transform par;
		internal List<Transform> children = new List<Transform>();

		public Transform parent {
			get => par;
			set {
				Vector3 p = position, e = eulerAngles;
				par?.children.Remove(this);
				par = value;
				value?.children.Add(this);
				position = p;
				eulerAngles = e;
			}
		}

		// A child's position turns with its parent's Y angle; angles add up the hierarchy.
		public Vector3 position {
			// Only the parent's Y angle is applied and scale is ignored here; Unity composes the
			// parent's full rotation and scale, so tilted or scaled parents place children
			// differently.
			get => par is null ? lp : par.position + Turn(par.eulerAngles.y, lp);
			set => lp = par is null ? value : Turn(-par.eulerAngles.y, value - par.position);
		}
		public Vector3 localPosition { get => lp; set => lp = value; }
		public Vector3 eulerAngles {
			get => Wrap(par is null ? le : par.eulerAngles + le);
			set => le = par is null ? value : value - par.eulerAngles;
		}
		public Vector3 localEulerAngles { get => Wrap(le); set => le = value; }
		public Quaternion rotation { get => new Quaternion { eulerAngles = eulerAngles }; set => eulerAngles = value.eulerAngles; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 forward => Turn(eulerAngles.y, new Vector3(0, 0, 1));
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

		static Vector3 Turn(float degrees, Vector3 v) {
			double r = degrees * Math.PI / 180;
			float s = (float)Math.Sin(r), c = (float)Math.Cos(r);
			return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
		}

		static float Wrap(float a) => (a % 360 + 360) % 360;
		static Vector3 Wrap(Vector3 v) => new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));
	}
}
