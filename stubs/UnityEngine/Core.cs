// Stand-in for the Unity engine (UnityEngine): math, time, input, saved preferences, resources,
// audio, camera, animator and the Inspector attributes. Sounds and opened URLs are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	// Kept as Euler angles, applied z, then x, then y, as Unity does.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => default;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 r = q.eulerAngles * Mathf.Deg2Rad;
			float x1 = v.x * (float)Math.Cos(r.z) - v.y * (float)Math.Sin(r.z), y1 = v.x * (float)Math.Sin(r.z) + v.y * (float)Math.Cos(r.z);
			float y2 = y1 * (float)Math.Cos(r.x) - v.z * (float)Math.Sin(r.x), z2 = y1 * (float)Math.Sin(r.x) + v.z * (float)Math.Cos(r.x);
			return new Vector3(x1 * (float)Math.Cos(r.y) + z2 * (float)Math.Sin(r.y), y2, z2 * (float)Math.Cos(r.y) - x1 * (float)Math.Sin(r.y));
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)Math.PI / 180f, Rad2Deg = 180f / (float)Math.PI;
		public static float Clamp01(float t) => Math.Clamp(t, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		public static float LerpAngle(float a, float b, float t)
		{
			float delta = ((b - a) % 360 + 360) % 360;
			return a + (delta > 180 ? delta - 360 : delta) * Clamp01(t);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		/// <summary>
		/// Max is never returned here, since NextDouble stays below 1, while Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.magnitude > 1);
				return v;
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// These are plain fields that the host sets. In Unity, deltaTime and time are read-only
		/// and advanced by the engine.
		/// </summary>
		public static float deltaTime, time, timeScale = 1f, fixedDeltaTime = 0.02f;
	}

	/// <summary>
	/// Only these two keys exist here, while Unity's KeyCode lists the whole keyboard, mouse and
	/// joysticks.
	/// </summary>
	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key.ToString());
		public static bool GetKey(KeyCode key) => GetKeyDown(key) || held.Contains(key);
		// Keys the host keeps held across frames.
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString());
	}

	public static class Application
	{
		public static void OpenURL(string url) => Engine.Print("Open URL: " + url);

		public static void Quit()
		{
			Engine.Print("Application quit");
			Engine.quit = true;
		}
	}

	// Kept in a file beside the program, written on every change, so a later run goes on from it.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		static Dictionary<string, string> values;
		static Dictionary<string, string> Values => values ?? Load();

		public static Dictionary<string, string> Load()
			=> values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();

		/// <summary>
		/// Values are stored as strings and parsed on read, so GetInt on a key that SetString wrote
		/// with non-numeric text throws. Unity keeps types apart and returns the default.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		public static void SetString(string key, string value)
		{
			if (Values.TryGetValue(key, out string old) && old == value)
				return;
			values[key] = value;
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, string>();
			File.Delete(path);
		}
	}

	// Reads Resources/<path>.json beside the program; its "class" names the asset's type. One
	// instance per path, so a change to a loaded asset is seen by every later load.
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path, Type type) => Load(path) is Object o && type.IsInstanceOfType(o) ? o : null;

		public static Object Load(string path)
		{
			if (!loaded.TryGetValue(path, out Object asset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
				if (!path.Contains('\\') && File.Exists(file))
				{
					JsonNode json = JsonNode.Parse(File.ReadAllText(file));
					Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType((string)json["class"])).First(t => t != null);
					asset = (Object)json.Deserialize(type, new JsonSerializerOptions { IncludeFields = true });
					asset.name = Path.GetFileName(path);
				}
				loaded[path] = asset;
			}
			return asset;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
	}

	public class Animator : Behaviour
	{
		public string state;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void Play(string stateName) => state = stateName;
		/// <summary>
		/// Any name is accepted and kept, while Unity's Animator only sets parameters its
		/// controller defines and warns on others.
		/// </summary>
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public void Play() => Engine.Print($"Sound: {clip} volume {volume:0.###}{(loop ? " loop" : "")}");
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
			=> Engine.Print($"Sound: {clip} volume {volume:0.###} at {position}");
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class PropertyAttribute : Attribute { }
	public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height = 8) { } }
	public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	public class TextAreaAttribute : PropertyAttribute { }
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName, menuName;
		public int order;
	}
}
