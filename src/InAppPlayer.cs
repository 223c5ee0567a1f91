using UnityEngine;

/// <summary>
/// Holds shield and sword objects; its three event methods do nothing.
/// </summary>
public class InAppPlayer : MonoBehaviour
{
	public GameObject[] Shields;
	public GameObject[] Swords;

	public void FXEvent(int id){}
	public void TrailEmit(){}
	public void TrailStopEmit(){}
}
