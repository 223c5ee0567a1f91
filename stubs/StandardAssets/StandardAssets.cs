// Stand-in for Unity's Standard Assets: the blur image effect (its enabled state only) and the
// cross-platform input's virtual buttons, pressed by the host or a UI button for one frame.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : MonoBehaviour { }
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static bool GetButtonDown(string name) => Engine.down.Contains(name);
		public static void SetButtonDown(string name) => Engine.Press(name);
	}
}
