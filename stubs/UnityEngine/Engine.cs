// Stand-in for the Unity engine's player loop: scenes, frames, the message calls to scripts,
// cloning and destruction. The host (the example or a test) registers the scenes, starts one and
// steps frames; what would be heard or seen elsewhere (sounds, URLs, ads) is printed as one line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static readonly List<string> log = new List<string>();
		public static readonly List<Exception> errors = new List<Exception>();
		public static bool quit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly HashSet<string> down = new HashSet<string>();
		internal static bool building;
		internal static int frame;
		internal static (string name, Action build)[] scenes = { };
		internal static int activeScene = -1, pendingScene = -1;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void SetScenes(params (string name, Action build)[] buildOrder) => scenes = buildOrder;

		public static void Print(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}

		// Unity logs an exception thrown by a script and goes on with the frame.
		public static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				e = e is TargetInvocationException t ? t.InnerException : e;
				errors.Add(e);
				Print("Exception: " + e.Message);
			}
		}

		public static void Load(string name) => Load(Array.FindIndex(scenes, s => s.name == name));

		// The scene's objects are built first; Awake and OnEnable follow once the whole scene exists.
		public static void Load(int index)
		{
			foreach (GameObject root in Roots())
				DestroyNow(root);
			activeScene = index;
			Print("Scene: " + scenes[index].name);
			building = true;
			try { scenes[index].build(); }
			finally { building = false; }
			foreach (GameObject root in Roots())
				if (root.activeSelf)
					Activate(root);
		}

		public static void Step()
		{
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			StartNew();
			List<MonoBehaviour> behaviours = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => Running(b) && b.started))
				Send(b, "Update");
			foreach (MonoBehaviour b in behaviours.Where(b => !b.destroyed))
			{
				foreach ((string method, float time) call in b.invokes.ToList())
					if (call.time <= Time.time && b.invokes.Remove(call))
						Send(b, call.method);
				foreach (Coroutine c in b.routines.ToList())
					if (!c.Resume())
						b.routines.Remove(c);
			}
			foreach (MonoBehaviour b in behaviours.Where(b => Running(b) && b.started))
				Send(b, "LateUpdate");
			foreach (GameObject g in destroyQueue.OfType<GameObject>().ToList())
				DestroyNow(g);
			destroyQueue.Clear();
			down.Clear();
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				Load(index);
			}
		}

		// Start runs once, before a behaviour's first Update or the first input it gets.
		static void StartNew()
		{
			foreach (MonoBehaviour b in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => Running(b) && !b.started).ToList())
			{
				b.started = true;
				Send(b, "Start");
			}
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameTime) && !quit; i++)
				Step();
		}

		// A key or virtual button held down for the next frame.
		public static void Press(string button) => down.Add(button);

		// Selects and presses an active, interactable button, as a tap on it would.
		public static bool Click(string objectName)
		{
			StartNew();
			GameObject target = GameObject.Find(objectName);
			UI.Button button = target ? target.GetComponent<UI.Button>() : null;
			if (!button || !button.interactable || !button.enabled)
				return false;
			EventSystems.EventSystem.current.currentSelectedGameObject = target;
			Guard(button.onClick.Invoke);
			return true;
		}

		// Takes a built object out of the scene, so it only serves as an original to clone.
		public static void Prefab(GameObject original) => objects.RemoveAll(Tree(original).Contains);

		internal static IEnumerable<GameObject> Tree(GameObject root)
			=> root.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(root);

		internal static List<GameObject> Roots() => objects.Where(g => g.transform.parent == null).ToList();

		static bool Running(MonoBehaviour b) => b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
				methods[(type, name)] = method;
			}
			return method;
		}

		static void Send(MonoBehaviour b, string message)
		{
			MethodInfo method = Method(b.GetType(), message);
			if (method != null)
				Guard(() => method.Invoke(b, null));
		}

		internal static void Enable(Component component)
		{
			if (!(component is MonoBehaviour b) || b.live || b.destroyed)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy && !b.live)
			{
				b.live = true;
				Send(b, "OnEnable");
			}
		}

		internal static void Activate(GameObject g)
		{
			foreach (Component c in g.components.ToList())
				if (g.activeInHierarchy)
					Enable(c);
			foreach (Transform child in g.transform.children.ToList())
				if (child.gameObject.activeInHierarchy)
					Activate(child.gameObject);
		}

		// Coroutines stop with their object; Invoke calls go on, as in Unity.
		internal static void Deactivate(GameObject g)
		{
			foreach (MonoBehaviour b in Tree(g).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.live).ToList())
			{
				b.live = false;
				b.StopAllCoroutines();
				Send(b, "OnDisable");
			}
		}

		static void DestroyNow(GameObject g)
		{
			if (g.destroyed)
				return;
			Deactivate(g);
			foreach (GameObject o in Tree(g).ToList())
			{
				foreach (Component c in o.components)
				{
					if (c is MonoBehaviour b && b.awoken)
						Send(b, "OnDestroy");
					c.destroyed = true;
				}
				o.destroyed = true;
				objects.Remove(o);
			}
			g.transform.SetParent(null);
		}

		// Copies the object tree with its components' public and [SerializeField] fields; references
		// into the copied tree point at the copies, as Unity's Instantiate does.
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CopyTree(original, null, copies);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
							field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
			if (!building && clone.activeInHierarchy)
				Activate(clone);
			return clone;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name, original.transform.GetType()) { tag = original.tag, active = original.active };
			copy.transform.SetParent(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.rotation = original.transform.rotation;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component k = (Component)Activator.CreateInstance(c.GetType());
				k.gameObject = copy;
				copy.components.Add(k);
				copies[c] = k;
			}
			foreach (Transform child in original.transform.children)
				CopyTree(child.gameObject, copy.transform, copies);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			if (value is Object o)
				return copies.TryGetValue(o, out Object copy) ? copy : o;
			if (!(value is Object[] array))
				return value;
			Array remapped = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++)
				remapped.SetValue(Remap(array[i], copies), i);
			return remapped;
		}
	}
}
