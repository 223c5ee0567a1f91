using UnityEngine;

namespace BeatEmUpTemplate
{
	/// <summary>
	/// Plays the sound effects and music of AudioList by name, at the volumes of the GameSettings
	/// asset. Registers itself as GlobalAudioPlayer.audioPlayer when it wakes.
	/// </summary>
	public class AudioPlayer : MonoBehaviour
	{
		public AudioItem[] AudioList;
		GameSettings settings;

		void Awake()
		{
			GlobalAudioPlayer.audioPlayer = this;
			settings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
		}

		public void playSFX(string name)
		{
			playSFXAtPosition(name, transform.position, transform);
		}

		public void playSFXAtPosition(string name, Vector3 position)
		{
			playSFXAtPosition(name, position, null);
		}

		public void playSFXAtPosition(string name, Vector3 position, Transform parent)
		{
			AudioItem item = System.Array.Find(AudioList, a => a.name == name);
			// A repeated call within MinTimeBetweenCall of the last one is skipped; an item not
			// played yet has no last time.
			if (item == null || item.lastTimePlayed > 0 && Time.time - item.lastTimePlayed < item.MinTimeBetweenCall)
				return;
			item.lastTimePlayed = Time.time;

			AudioClip clip = item.clip[Random.Range(0, item.clip.Length)];
			float volume = item.volume * settings.SFXVolume;
			if (item.loop)
			{
				GameObject sound = new GameObject(name);
				sound.transform.SetParent(parent);
				sound.transform.position = position;
				PlayOn(sound, clip, volume);
			}
			else
			{
				AudioSource.PlayClipAtPoint(clip, position, volume);
			}
		}

		/// <summary>
		/// Music plays looped on the object named "Music", which is made when the scene has none.
		/// </summary>
		public void playMusic(string name)
		{
			AudioItem item = System.Array.Find(AudioList, a => a.name == name);
			GameObject music = GameObject.Find("Music");
			if (!music)
				music = new GameObject("Music");
			PlayOn(music, item.clip[Random.Range(0, item.clip.Length)], item.volume * settings.MusicVolume);
		}

		/// <summary>
		/// Plays the clip looped on the object's own audio source.
		/// </summary>
		void PlayOn(GameObject target, AudioClip clip, float volume)
		{
			AudioSource source = target.GetComponent<AudioSource>();
			if (!source)
				source = target.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.loop = true;
			source.Play();
		}
	}
}
