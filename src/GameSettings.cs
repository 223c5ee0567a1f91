using UnityEngine;


/// <summary>
/// Application and audio settings asset.
/// </summary>
public class GameSettings : ScriptableObject {
	public bool showFPSCounter;

	[Header("Application Settings")]
	public float timeScale = 1;
	public int framerate = 60;

	[Header("Audio Settings")]
	public float MusicVolume = 0.7f;									// volume to play music at	
	public float SFXVolume = 0.9f;										// volume to play sfx at

}
