// Stand-in for the Unity engine (UnityEngine), not the engine: its objects, components and a frame loop that runs the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }
		/// <summary>
		/// Only GameObjects can be destroyed here, because a component fails the cast; Unity also
		/// removes single components.
		/// </summary>
		public static void Destroy (Object o) { Engine.doomed.Add((GameObject) o); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component) original).gameObject;
			GameObject copy = source.Copy(null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// A clone of an already awoken script keeps awoken and started from the memberwise
			// copy, so Awake and Start are skipped for it, unlike Unity, which runs both for every
			// clone.
			foreach (MonoBehaviour b in copy.transform.GetComponentsInChildren(typeof(MonoBehaviour))) Engine.Awake(b);
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public GameObject (string name) { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }
		public T AddComponent<T> () where T : Component, new() { T c = new T(); c.gameObject = this; components.Add(c); return c; }
		public Component GetComponent (Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent (string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T GetComponent<T> () where T : Component { return (T) GetComponent(typeof(T)); }
		/// <summary>
		/// A missing method, or one with another parameter count, is skipped without notice, while
		/// Unity by default logs an error when nothing receives the message.
		/// </summary>
		public void SendMessage (string method, params object[] args) { foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, method, args); }
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault(g => g.active && g.name == name); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where(g => g.active && g.tag == tag).ToArray(); }
		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Where(c => !(c is Transform))) {
				Component k = (Component) c.MemberwiseCopy();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
		public GUIText guiText { get { return gameObject.GetComponent<GUIText>(); } }
		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public Component[] GetComponentsInChildren (Type type) {
			return gameObject.components.Where(type.IsInstanceOfType).Concat(transform.children.SelectMany(t => t.GetComponentsInChildren(type))).ToArray();
		}
		internal object MemberwiseCopy () { return MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void Invoke (string method, float time) { StartCoroutine(Later(method, time, -1)); }
		public void InvokeRepeating (string method, float time, float repeatRate) { StartCoroutine(Later(method, time, repeatRate)); }
		/// <summary>
		/// Each yield must be a WaitForSeconds: yield return null fails with a null reference here,
		/// where Unity waits one frame.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) { Engine.Resume(this, routine); }
		IEnumerator Later (string method, float time, float repeatRate) {
			yield return new WaitForSeconds(time);
			Engine.Call(this, method);
			while (repeatRate >= 0) {
				yield return new WaitForSeconds(repeatRate);
				Engine.Call(this, method);
			}
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform up;
		/// <summary>
		/// Adds only the parent's position, ignoring its rotation and scale, which Unity applies to
		/// children.
		/// </summary>
		public Vector3 position { get { return up ? up.position + localPosition : localPosition; } set { localPosition = up ? value - up.position : value; } }
		public Transform parent {
			get { return up; }
			set { Vector3 at = position; if (up) up.children.Remove(this); up = value; if (up) up.children.Add(this); position = at; }
		}
		public Transform root { get { return up ? up.root : this; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		/// <summary>
		/// Matches direct children only, without Unity's slash-separated paths.
		/// </summary>
		public Transform Find (string name) { return children.FirstOrDefault(c => c.name == name); }
		public void Rotate (Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
	}

	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static Action loader;
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static bool loading;
		static List<(MonoBehaviour owner, IEnumerator routine, float due)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Load () {
			foreach (GameObject g in objects.ToList()) Remove(g);
			Time.timeSinceLevelLoad = 0;
			loader();
			Frame(0);
		}

		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Scripts().ToList()) Awake(b);
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
			if (Time.deltaTime > 0) Physics();
			Each("Update");
			foreach (var w in waiting.Where(w => Time.timeSinceLevelLoad > w.due).ToList()) { waiting.Remove(w); Resume(w.owner, w.routine); }
			Each("LateUpdate");
			if (GUI.click != null || GUI.slider != null) Each("OnGUI");
			GUI.click = null;
			GUI.slider = null;
			GUI.shown.Clear();
			Each("OnGUI");
			foreach (GameObject g in doomed.ToList()) Remove(g);
			doomed.Clear();
			Input.pressed.Clear();
			if (loading) { loading = false; Load(); }
		}

		static IEnumerable<MonoBehaviour> Scripts () { return objects.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()); }

		static List<MonoBehaviour> Behaviours () { return Scripts().Where(b => b.enabled && !b.destroyed).ToList(); }

		static void Each (string method) { foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, method); }

		internal static void Awake (MonoBehaviour b) { if (!b.awoken) { b.awoken = true; Call(b, "Awake"); } }

		internal static void Call (MonoBehaviour b, string method, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m != null && m.GetParameters().Length == args.Length) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) waiting.Add((owner, routine, Time.timeSinceLevelLoad + ((WaitForSeconds) routine.Current).seconds));
		}

		static void Remove (GameObject g) {
			g.destroyed = true;
			objects.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform t in g.transform.children.ToList()) Remove(t.gameObject);
			g.transform.parent = null;
			waiting.RemoveAll(w => w.owner.destroyed);
		}

		/// <summary>
		/// Every collider acts as a sphere of its radius and needs no Rigidbody, unlike Unity,
		/// where these messages need one on either object.
		/// </summary>
		static void Physics () {
			List<Collider> all = objects.Where(g => g.active).SelectMany(g => g.components.OfType<Collider>()).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) for (int j = i + 1; j < all.Count; j++) {
				Collider a = all[i], b = all[j];
				if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius || !now.Add((a, b)) || touching.Contains((a, b))) continue;
				if (a.isTrigger || b.isTrigger) { a.gameObject.SendMessage("OnTriggerEnter", b); b.gameObject.SendMessage("OnTriggerEnter", a); }
				else { a.gameObject.SendMessage("OnCollisionEnter", new Collision()); b.gameObject.SendMessage("OnCollisionEnter", new Collision()); }
			}
			touching = now;
		}
	}
}
