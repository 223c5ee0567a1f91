/*
 * Forwards sound requests to one shared audio player that is assigned elsewhere; until then every
 * call does nothing. The effect calls also skip empty names, while music calls pass any name
 * through.
 */
using UnityEngine;
public static class GlobalAudioPlayer
{
	public static BeatEmUpTemplate.AudioPlayer audioPlayer;

	public static void PlaySFX(string sfxName)
	{
		if (audioPlayer != null && sfxName != string.Empty)
			audioPlayer.playSFX(sfxName);
	}

	public static void PlaySFXAtPosition(string sfxName, Vector3 position)
	{
		if (audioPlayer != null && sfxName != string.Empty)
			audioPlayer.playSFXAtPosition(sfxName, position);
	}

	public static void PlaySFXAtPosition(string sfxName, Vector3 position, Transform parent)
	{
		if (audioPlayer != null && sfxName != string.Empty)
			audioPlayer.playSFXAtPosition(sfxName, position, parent);
	}

	public static void PlayMusic(string musicName)
	{
		if (audioPlayer != null)
			audioPlayer.playMusic(musicName);
	}
}
