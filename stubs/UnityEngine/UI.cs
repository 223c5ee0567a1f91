// Stand-in for the Unity engine's UI, events, event system and scene manager
// (UnityEngine.UI, .Events, .EventSystems, .SceneManagement). Nothing is drawn; the host reads the
// state and presses buttons through Engine.Click.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToList())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		float fill = 1f;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		float current;
		public UnityEvent onValueChanged = new UnityEvent();

		public float value
		{
			get => current;
			set
			{
				if (current == value)
					return;
				current = value;
				onValueChanged.Invoke();
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject;
	}

	public class PointerEventData { }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
		public GameObject[] GetRootGameObjects() => Engine.Roots().ToArray();
	}

	// A load takes effect at the end of the frame.
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
		public static void LoadScene(string sceneName) => LoadScene(System.Array.FindIndex(Engine.scenes, s => s.name == sceneName));
		public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.activeScene].name, buildIndex = Engine.activeScene };
	}

	public static class SceneUtility
	{
		// The path the build settings list at that index, loaded or not; "" past the last scene.
		public static string GetScenePathByBuildIndex(int buildIndex)
			=> buildIndex < Engine.scenes.Length ? "Assets/Scenes/" + Engine.scenes[buildIndex].name + ".unity" : "";
	}
}
