// Stand-in for the ToJ UI mask component: keeps whether masking is on.
using UnityEngine;

namespace ToJ
{
	public class Mask : MonoBehaviour
	{
		public bool IsMaskingEnabled;
	}
}
