// Stand-in for the Unity engine (UnityEngine): objects, components, the hierarchy and the script
// lifecycle. It runs the scripts and renders nothing; only the members the game, the example and
// the tests use are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }

		// A destroyed object tests as null, as in Unity.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override string ToString() => name;

		/// <summary>
		/// Only queues the object. Engine.Step destroys queued GameObjects only, so a queued
		/// Component stays, unlike Unity, which removes it.
		/// </summary>
		public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

		// Only GameObjects are cloned; the clone is placed, named "<name>(Clone)" and awakened if active.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
			=> (T)(Object)Engine.Clone((GameObject)(Object)original, position, rotation);

		public static Object[] FindObjectsOfType(Type type)
		{
			Component[] found = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return typed;
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		/// <summary>
		/// Any string can be assigned here, unlike Unity, which throws when the tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		// A RectTransform among the types replaces the Transform, as for Unity's UI objects.
		public GameObject(string name = "New Game Object", params Type[] types)
		{
			this.name = name;
			transform = (Transform)Activator.CreateInstance(types.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
			foreach (Type type in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
				AddComponent(type);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (!Engine.building && activeInHierarchy)
				Engine.Enable(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		// Active objects only, depth first, starting with this one.
		public T GetComponentInChildren<T>() => Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found)
					return found;
			return default;
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (Engine.building || was == activeInHierarchy)
				return;
			if (was)
				Engine.Deactivate(this);
			else
				Engine.Activate(this);
		}

		public bool CompareTag(string value) => tag == value;

		/// <summary>
		/// Matches the whole name only. Unity also accepts a path with "/" separators.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		public bool CompareTag(string value) => gameObject.CompareTag(value);
	}

	// Positions add up along the parents; rotations are kept per object and not combined.
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get => parent ? parent.position + localPosition : localPosition;
			set => localPosition = parent ? value - parent.position : value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			parent?.children.Add(this);
		}

		public void SetAsFirstSibling()
		{
			parent?.children.Remove(this);
			parent?.children.Insert(0, this);
		}

		public void SetAsLastSibling() => SetParent(parent);

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			float yaw = (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg;
			float pitch = -(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			rotation = Quaternion.Euler(pitch, yaw, 0);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax, pivot;
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: changing it sends no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();
		internal readonly List<(string method, float time)> invokes = new List<(string, float)>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(routine);
			routines.Add(coroutine);
			coroutine.Resume();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			routines.ForEach(c => c.stopped = true);
			routines.Clear();
		}

		public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time));

		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine
	{
		readonly IEnumerator routine;
		internal bool stopped;
		int resumeFrame;
		float resumeAt;

		internal Coroutine(IEnumerator routine) => this.routine = routine;

		// Runs the routine to its next yield once its wait is over; false when it has ended.
		internal bool Resume()
		{
			if (stopped || Engine.frame < resumeFrame || Time.time < resumeAt)
				return !stopped;
			bool more = false;
			Engine.Guard(() => more = routine.MoveNext());
			resumeFrame = Engine.frame + 1;
			// Anything yielded other than WaitForSeconds waits one frame. Unity waits for a
			// yielded Coroutine to finish, so in this stub a nested coroutine resumes its caller
			// after one frame.
			resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			return more && !stopped;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class ScriptableObject : Object { }
	public class Material : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Collider : Component { }

	public class SkinnedMeshRenderer : Component
	{
		public Material material;
	}
}
