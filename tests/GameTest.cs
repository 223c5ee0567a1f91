using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is global: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from empty saved values and plays the example's own scenes and commands.
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Engine.log.Clear();
		Engine.errors.Clear();
		Engine.quit = false;
		Time.timeScale = 1f;
		Scenes.Register();
	}

	public void Dispose() => Assert.Empty(Engine.errors);

	// Loads the scene and plays its first frame.
	protected static void Open(string scene)
	{
		Engine.Load(scene);
		Engine.Step();
	}
	protected static void Do(params string[] commands) => Array.ForEach(commands, Program.Run);
	protected static string Scene => SceneManager.GetActiveScene().name;
	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static bool Shown(string name) => GameObject.Find(name) != null;
	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	protected static string TextOf(string name) => Get<Text>(name).text;
	protected static int Logged(string start) => Engine.log.Count(l => l.StartsWith(start));
}
