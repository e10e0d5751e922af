// Stand-in for the Unity engine, not the engine: game objects, components and the message loop
// that the game's scripts run on, on a fixed game clock, driven by the console player and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Runtime.destroyQueue.Add(obj); }
		/// <summary>
		/// Does nothing in this stub; in Unity it keeps the object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			return Runtime.Active.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		// Clones a GameObject with its children and components; fields that point inside the
		// original point at the clone's own parts.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = Clone((GameObject)original, null, map);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object copy))
							f.SetValue(c, copy);
			clone.name += "(Clone)";
			clone.transform.position = position;
			if (clone.activeSelf)
				Runtime.Activate(clone, true);
			return clone;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var clone = new GameObject(original.name) { activeSelf = original.activeSelf };
			clone.transform.parent = parent;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localScale = original.transform.localScale;
			clone.transform.eulerAngles = original.transform.eulerAngles;
			map[original] = clone;
			map[original.transform] = clone.transform;
			foreach (Component c in original.components.Skip(1))
			{
				// Every field is copied shallowly, private ones included, so a clone shares arrays
				// and lists with its original; Unity copies only serialized fields and gives the
				// clone its own arrays.
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, clone.transform, map);
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Runtime.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (activeInHierarchy && c is MonoBehaviour b)
				Runtime.Wake(b);
			return c;
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Runtime.Activate(this, value);
		}

		internal void Send(string message, params object[] args)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				b.Send(message, args);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		/// <summary>
		/// Reparenting keeps localPosition, so the world position shifts; Unity's parent setter
		/// keeps the world position instead.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		/// <summary>
		/// World position here is only the sum of local positions; Unity also applies each parent's
		/// scale and rotation.
		/// </summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Only a flag in this stub: switching it sends no OnEnable or OnDisable, as Unity does.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started;
		static readonly Dictionary<(Type, string), MethodInfo[]> messages = new Dictionary<(Type, string), MethodInfo[]>();

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Runtime.invokes.Add(new Runtime.Call { target = this, method = methodName, at = Runtime.time + time, rate = repeatRate });
		}
		public void CancelInvoke() { Runtime.invokes.RemoveAll(c => c.target == this); }

		// Sends an engine message, found by name whatever its visibility; an exception is logged
		// and the frame goes on.
		internal void Send(string message, params object[] args)
		{
			if (!messages.TryGetValue((GetType(), message), out MethodInfo[] found))
				messages[(GetType(), message)] = found = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == message).OrderByDescending(m => m.GetParameters().Length).ToArray();
			MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length <= args.Length);
			if (method == null)
				return;
			try
			{
				method.Invoke(this, args.Take(method.GetParameters().Length).ToArray());
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + " in " + GetType().Name + "." + message + ": " + e.InnerException.Message);
			}
		}
	}

	/// <summary>
	/// The host's part: the game clock, the frame loop, the player's clicks, keys and GUI buttons,
	/// and the output that sounds, logs and the SDK's activity write to.
	/// </summary>
	public static class Runtime
	{
		/// <summary>
		/// Every frame advances the clock by exactly this step, where Unity's frame time varies.
		/// </summary>
		public const float deltaTime = 0.02f;
		public static TextWriter output = Console.Out;
		public static bool ended;
		static int frame;
		internal static bool quitting;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Call> invokes = new List<Call>();
		static GameObject clicked;
		internal static KeyCode key;
		internal static string guiLabel;

		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public float at, rate;
		}

		public static float time { get { return frame * deltaTime; } }
		public static IEnumerable<GameObject> Active { get { return objects.Where(g => g.activeInHierarchy); } }

		/// <summary>Starts afresh, as a new run of the player: every object gone, clock at zero, PlayerPrefs read again.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects)
				foreach (Object o in g.components.Append<Object>(g))
					o.destroyed = true;
			objects.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			frame = 0;
			ended = quitting = false;
			PlayerPrefs.Load();
		}

		public static void Log(string line) { output.WriteLine(line); }

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / deltaTime); n > 0 && !ended; n--)
				Frame();
		}

		public static void Click(GameObject target) { clicked = target; Frame(); }
		public static void Key(KeyCode code) { key = code; Frame(); }
		public static void Gui(string label) { guiLabel = label; Frame(); }

		/// <summary>Ends the player as the engine does on quit: PlayerPrefs are written.</summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
			ended = true;
		}

		public static void SendMessage(string objectName, string method, params object[] args)
		{
			GameObject target = Active.FirstOrDefault(g => g.name == objectName);
			if (target != null)
				target.Send(method, args);
		}

		public static void Frame()
		{
			frame++;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				b.Send("Start");
			}
			if (clicked != null)
			{
				clicked.Send("OnMouseDown");
				clicked.Send("OnMouseUp");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
				if (b.gameObject.activeInHierarchy)
					b.Send("Update");
			foreach (Call c in invokes.Where(c => c.at <= time + deltaTime / 2).OrderBy(c => c.at).ToList())
			{
				if (!invokes.Remove(c))
					continue;
				if (c.rate > 0)
					invokes.Add(new Call { target = c.target, method = c.method, at = c.at + c.rate, rate = c.rate });
				c.target.Send(c.method);
			}
			foreach (MonoBehaviour b in Behaviours())
				b.Send("OnGUI");
			foreach (Object o in destroyQueue.ToList())
				Kill(o);
			destroyQueue.Clear();
			clicked = null;
			key = KeyCode.None;
			guiLabel = null;
			if (quitting)
				Quit();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Active.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}

		/// <summary>
		/// Destroying sends no OnDisable or OnDestroy, which Unity sends to a destroyed object's
		/// scripts.
		/// </summary>
		static void Kill(Object o)
		{
			o.destroyed = true;
			if (o is Component c)
				c.gameObject.components.Remove(c);
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList())
					Kill(child.gameObject);
				foreach (Component part in g.components)
					part.destroyed = true;
				g.transform.parent = null;
				objects.Remove(g);
				invokes.RemoveAll(call => call.target.destroyed);
			}
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				b.Send("Awake");
			}
			if (b.enabled && !b.isOn && b.gameObject.activeInHierarchy)
			{
				b.isOn = true;
				b.Send("OnEnable");
			}
		}

		// Sends Awake/OnEnable, or OnDisable, to the object and to those children whose own state
		// follows it.
		internal static void Activate(GameObject g, bool on)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (on)
					Wake(b);
				else if (b.isOn)
				{
					b.isOn = false;
					b.Send("OnDisable");
				}
			}
			foreach (Transform child in g.transform.children.ToList())
				if (child.gameObject.activeSelf && child.gameObject.activeInHierarchy == on)
					Activate(child.gameObject, on);
		}
	}
}
