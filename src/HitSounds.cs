using UnityEngine;

/// <summary>
/// Plays one of three clips at the main camera's position, so each hit plays at the listener with
/// no distance falloff.
/// </summary>
public class HitSounds : MonoBehaviour {

	public AudioClip RPunch;
	public AudioClip LPunch;
	public AudioClip RKick;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void RightPunch()
	{
		AudioSource.PlayClipAtPoint(RPunch,Camera.main.transform.position);
	}

	public void LeftPunch()
	{
		AudioSource.PlayClipAtPoint(LPunch,Camera.main.transform.position);
	}

	public void Kick()
	{
		AudioSource.PlayClipAtPoint(RKick,Camera.main.transform.position);
	}
}
