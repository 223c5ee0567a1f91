using UnityEngine;

/// <summary>
/// Marks a scene whose screen fades; KillBox waits for the fade when one exists.
/// </summary>
public class UIManager : MonoBehaviour
{
}
