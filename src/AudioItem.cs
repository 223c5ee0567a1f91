using UnityEngine;

[System.Serializable]
public class AudioItem
{
	/// <summary>
	/// Several clips can be held per entry; MinTimeBetweenCall and lastTimePlayed together space
	/// out repeated calls of the same entry.
	/// </summary>
	public string name;
	public AudioClip[] clip;
	public float MinTimeBetweenCall;
	public bool loop;
	public float volume = 1f;

	/// <summary>
	/// Hidden in the Inspector but still serialized, since the field is public.
	/// </summary>
	[HideInInspector]
	public float lastTimePlayed;                                    // keep track of last time the sfx has been call
}
