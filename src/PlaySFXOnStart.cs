using UnityEngine;

/// <summary>
/// Plays the named effect once at start, positioned at and parented to this object.
/// </summary>
public class PlaySFXOnStart : MonoBehaviour
{
	public string sfx;

	void Start()
	{
		GlobalAudioPlayer.PlaySFXAtPosition(sfx, transform.position, transform);
	}
}
