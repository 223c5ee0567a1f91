// Stand-in for the Pigeon Coop Toolkit trail effects: keeps whether a trail emits.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public class Trail : MonoBehaviour
	{
		public bool Emit;
	}

	public class SmokeTrail : Trail { }
}
