// The host's part: starts the game at scene 0 and plays the commands read from standard input,
// one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Instance and static members, public or not, are all searched, so `call` can reach private
	/// handlers and static methods alike.
	/// </summary>
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	public static void Main()
	{
		Scenes.Register();
		Engine.Load(0);
		// The quit flag is tested before each read, so once a command makes the game quit, no
		// further line is consumed; a null from ReadLine means the input has ended.
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
			Run(line);
	}

	// Every command but wait and show is followed by one frame.
	public static void Run(string line)
	{
		// The split is on single spaces, so an empty line yields one empty word and falls to the
		// help text. Rest is every word after the first, rejoined with single spaces.
		string[] words = line.Trim().Split(' ');
		string rest = string.Join(' ', words.Skip(1));
		switch (words[0])
		{
			case "click":
				if (!Engine.Click(rest))
					Console.WriteLine("No button to click: " + rest);
				break;
			case "call":
				Call(words[1], words.Skip(2).ToArray());
				break;
			case "type":
				Type(words[1], string.Join(' ', words.Skip(2)));
				break;
			case "key":
			case "press":
				Engine.Press(rest);
				break;
			case "wait":
				// Invariant culture makes "0.5" parse the same whatever the machine's locale.
				Engine.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
				return;
			case "show":
				Show();
				return;
			default:
				Console.WriteLine("Commands: click <button>, call <object|Type>.<Method> [args], type <object> <text>, key <KeyCode>, press <button>, wait <seconds>, show");
				return;
		}
		Engine.Step();
	}

	// Calls the method on every component of the object that has it, as a scene's event, an
	// animation event or a physics message would, or a static method of a game type; a field of
	// that name is set instead.
	static void Call(string target, string[] args)
	{
		// The last dot splits the target, so an object name may itself contain dots:
		// "Canvas.Start.Play" gives object "Canvas.Start" and member "Play".
		int dot = target.LastIndexOf('.');
		string name = target.Substring(0, dot), member = target.Substring(dot + 1);
		GameObject found = GameObject.Find(name);
		// With no scene object of that name, the name is looked up as a type in the assembly
		// holding GamePlay. A missing type gives null, which the filter below drops.
		object[] targets = found ? found.GetComponents<Component>() : new object[] { typeof(GamePlay).Assembly.GetType(name) };
		bool called = false;
		foreach (object on in targets.Where(t => t != null))
		{
			System.Type type = on as System.Type ?? on.GetType();
			object instance = on is System.Type ? null : on;
			// Only the name and the argument count are matched, and the first method found wins.
			// For a type target the instance is null, so only static members qualify.
			MethodInfo method = type.GetMethods(Members).FirstOrDefault(m => m.Name == member && m.GetParameters().Length == args.Length && (m.IsStatic || instance != null));
			FieldInfo field = type.GetFields(Members).FirstOrDefault(f => f.Name == member && (f.IsStatic || instance != null));
			if (method != null)
				Engine.Guard(() => method.Invoke(instance, method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray()));
			else if (field != null && args.Length == 1)
				field.SetValue(instance, Convert(args[0], field.FieldType));
			called |= method != null || field != null;
		}
		if (!called)
			Console.WriteLine("Nothing to call: " + target);
	}

	/// <summary>
	/// Each argument string becomes the parameter's type. Enums parse by member name. A component
	/// parameter names a scene object and takes that object's component of the parameter type. A
	/// Vector3 is written as "0,1.5,2" with no spaces, because spaces already split the command.
	/// Anything else goes through ChangeType, which covers numbers, bools and strings.
	/// </summary>
	static object Convert(string value, System.Type type)
	{
		if (type.IsEnum)
			return Enum.Parse(type, value);
		if (typeof(Component).IsAssignableFrom(type))
			return GameObject.Find(value).transform.GetComponent(type);
		if (type == typeof(Vector3))
		{
			float[] v = value.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	static void Type(string name, string text)
	{
		GameObject target = GameObject.Find(name);
		// An input field is tried before a slider. A slider takes the text as an invariant-culture
		// float.
		if (target && target.GetComponent<InputField>() is InputField field)
			field.text = text;
		else if (target && target.GetComponent<Slider>() is Slider slider)
			slider.value = float.Parse(text, CultureInfo.InvariantCulture);
		else
			Console.WriteLine("Nothing to type into: " + name);
	}

	static void Show()
	{
		Console.WriteLine($"Scene {SceneManager.GetActiveScene().name}, coins {GlobalValue.TotalCoins}");
		foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
			Show(root.transform, 1);
	}

	static void Show(Transform t, int depth)
	{
		// An object switched off by itself is skipped along with its whole subtree.
		if (!t.gameObject.activeSelf)
			return;
		// Components that describe as null are dropped; the rest are each prefixed with a space.
		string details = string.Join("", t.gameObject.GetComponents<Component>().Select(Describe).Where(d => d != null).Select(d => " " + d));
		// Two spaces of indent per level, and roots start at depth 1, so a root prints after two
		// spaces.
		Console.WriteLine(new string(' ', 2 * depth) + t.name + details);
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), depth + 1);
	}

	/// <summary>
	/// Arms are tried in order and the first matching type wins. A component caught earlier never
	/// reaches the Behaviour arm, so a disabled Text prints nothing rather than "off". An Image
	/// appears only when it has a sprite, a fill below 1 or alpha below 1.
	/// </summary>
	static string Describe(Component c) => c switch
	{
		Text text => text.enabled ? $"\"{text.text}\"" : null,
		Image image => image.sprite || image.fillAmount < 1 || image.color.a < 1
			? $"[image{(image.sprite ? " " + image.sprite.name : "")} fill {image.fillAmount:0.##} alpha {image.color.a:0.##}{(image.enabled ? "" : " off")}]" : null,
		Camera camera => $"[camera at {camera.transform.position}]",
		CameraShake shake => $"[shake {shake.shakeDuration:0.##} offset {shake.transform.localPosition}]",
		Button button => button.interactable ? "[button]" : "[button disabled]",
		Slider slider => $"[slider {slider.value:0.##}]",
		InputField field => $"[input \"{field.text}\"]",
		Animator animator => animator.state == null ? null : $"[animation {animator.state}]",
		AudioSource source => $"[audio {source.clip} volume {source.volume:0.###}]",
		Invector.vCharacterController.vCharacter character => $"[health {character.currentHealth}/{character.maxHealth}]",
		Invector.vMelee.vMeleeWeapon weapon => $"[defence rate {weapon.defenseRate} range {weapon.defenseRange}]",
		PigeonCoopToolkit.Effects.Trails.Trail trail => trail.Emit ? $"[{c.GetType().Name} emitting]" : null,
		ToJ.Mask mask => mask.IsMaskingEnabled ? "[masking]" : null,
		SkinnedMeshRenderer renderer => $"[material {renderer.material}]",
		Behaviour behaviour => behaviour.enabled ? null : $"[{c.GetType().Name} off]",
		_ => null,
	};
}
