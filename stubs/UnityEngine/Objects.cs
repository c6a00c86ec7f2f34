// Stand-in for the Unity engine, which is not rebuilt: objects, components and a small player
// loop, with only the members the game's scripts call. What is marked "stand-in's own" has no
// Unity member and is there for the host that plays the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool Dead { get { return destroyed; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.Dead; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destroys the object at once, so later code in the same frame already finds it gone;
		/// Unity only marks it and does the actual destruction after the current Update loop.
		/// </summary>
		public static void Destroy(Object o) { Player.Destroy(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.keep = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Component> found = Player.Live(type);
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo((Component[])result);
			return result;
		}
	}

	public class GameObject : Object
	{
		internal bool activeSelf = true;
		internal bool keep;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			Player.objects.Add(this);
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		public bool active { get { return activeSelf; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive(bool value) { Activate(value, false); }
		public void SetActiveRecursively(bool value) { Activate(value, true); }

		void Activate(bool value, bool deep)
		{
			List<GameObject> tree = transform.Tree();
			bool[] before = tree.ConvertAll(g => g.activeInHierarchy).ToArray();
			foreach (GameObject g in deep ? tree : new List<GameObject> { this })
				g.activeSelf = value;
			for (int i = 0; i < tree.Count; i++)
				if (before[i] != tree[i].activeInHierarchy && !Player.building)
					foreach (Component c in tree[i].components.ToArray())
						Player.Toggle(c, !before[i]);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (!Player.building && activeInHierarchy)
				Player.Toggle(c, true);
			return c;
		}

		public T GetComponent<T>() where T : class { return components.Find(c => c is T) as T; }
		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }

		public static GameObject Find(string name)
		{
			return Player.objects.Find(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// A component without the named method is skipped with no message. Unity's SendMessage
		/// defaults to RequireReceiver and logs an error when no component on the object has the
		/// method.
		/// </summary>
		public void SendMessage(string message, object value = null)
		{
			foreach (Component c in components.ToArray())
				Player.Call(c, message, value);
		}

		/// <summary>
		/// The options argument is ignored, so a RequireReceiver broadcast that nothing receives
		/// stays silent. In Unity, that logs an error.
		/// </summary>
		public void BroadcastMessage(string message, SendMessageOptions options)
		{
			foreach (GameObject g in transform.Tree())
				if (g.activeInHierarchy)
					g.SendMessage(message);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool Dead { get { return destroyed || gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public void SendMessage(string message) { gameObject.SendMessage(message); }
		public void BroadcastMessage(string message, SendMessageOptions options) { gameObject.BroadcastMessage(message, options); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Quaternion rotation { get { return parent == null ? localRotation : parent.rotation * localRotation; } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

		internal List<GameObject> Tree()
		{
			List<GameObject> tree = new List<GameObject> { gameObject };
			foreach (Transform child in children)
				tree.AddRange(child.Tree());
			return tree;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy)
					Player.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string method, float time) { Player.invokes.Add(new Player.Invocation { target = this, method = method, due = Time.time + time }); }

		/// <summary>
		/// Unlike Unity, this returns no Coroutine. The routine runs to its first yield here, then
		/// moves one step each frame whatever it yields, and does not move at all while
		/// Time.timeScale is 0. In Unity, a yielded WaitForSeconds waits for its scaled seconds,
		/// and a yielded null still resumes each frame at timeScale 0.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Player.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>
	/// Stand-in's own: the player loop. A scene is built whole by the builder named for it, then its
	/// active components get Awake and OnEnable in build order; each frame gives Start, Update,
	/// coroutines, Invoke calls and animation events, then a level asked for is swapped in.
	/// </summary>
	public static class Player
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float due; }

		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static bool building;
		internal static string pending;
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();

		public static string level { get; private set; }
		public static float frameTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }

		public static void AddScene(string name, Action builder) { builders[name] = builder; }

		/// <summary>Builds the named scene in place of the current one, keeping DontDestroyOnLoad objects.</summary>
		public static void Load(string name)
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && !g.keep)
					Destroy(g);
			int first = objects.Count;
			level = name;
			building = true;
			builders[name]();
			building = false;
			foreach (GameObject g in objects.GetRange(first, objects.Count - first))
				foreach (Component c in g.components.ToArray())
					if (g.activeInHierarchy && c is Behaviour && !((Behaviour)c).awoken)
						Toggle(c, true);
		}

		/// <summary>Ends the game: every object is destroyed and time and input start again.</summary>
		public static void Quit()
		{
			foreach (GameObject g in objects.ToArray())
				Destroy(g);
			invokes.Clear();
			coroutines.Clear();
			pending = null;
			Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Input.Reset();
		}

		public static void Frame()
		{
			Time.Step();
			Input.Step();
			foreach (Behaviour b in Live(typeof(MonoBehaviour)))
				if (!b.started && Running(b)) { b.started = true; Call(b, "Start"); }
			foreach (Behaviour b in Live(typeof(MonoBehaviour)))
				if (b.started && Running(b)) Call(b, "Update");
			if (Time.timeScale > 0)
			{
				foreach (KeyValuePair<MonoBehaviour, IEnumerator> c in coroutines.ToArray())
					if (!c.Key || !c.Key.gameObject.activeInHierarchy || !c.Value.MoveNext())
						coroutines.Remove(c);
				foreach (Invocation i in invokes.ToArray())
					if (i.due <= Time.time) { invokes.Remove(i); if (i.target) Call(i.target, i.method); }
			}
			foreach (Animation a in Live(typeof(Animation)))
				if (Running(a)) a.Step(Time.deltaTime);
			if (pending != null)
			{
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		/// <summary>Plays frames for the given seconds of real time.</summary>
		public static void Wait(float seconds)
		{
			for (float t = frameTime / 2; t < seconds; t += frameTime)
				Frame();
		}

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused)
		{
			foreach (Component c in Live(typeof(MonoBehaviour)))
				Call(c, "OnApplicationPause", paused);
		}

		static bool Running(Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		internal static List<Component> Live(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
					found.AddRange(g.components.FindAll(c => type.IsInstanceOfType(c)));
			return found;
		}

		internal static void Toggle(Component c, bool on)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			if (on)
			{
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
				if (b.enabled && b) Call(b, "OnEnable");
			}
			else if (b.awoken && b.enabled)
				Call(b, "OnDisable");
		}

		internal static void Destroy(Object o)
		{
			if (!o) return;
			GameObject g = o as GameObject;
			if (ReferenceEquals(g, null))
			{
				Component c = (Component)o;
				Toggle(c, false);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject d in g.transform.Tree())
			{
				if (d.activeInHierarchy)
					foreach (Component c in d.components.ToArray())
						Toggle(c, false);
				d.destroyed = true;
				objects.Remove(d);
			}
			g.transform.parent = null;
		}

		internal static void Call(Component c, string method, object value = null)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
