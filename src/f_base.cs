using UnityEngine;
using Firebase.Analytics;

namespace firebase
{
	/// <summary>
	/// Sends the game's analytics events.
	/// </summary>
	public class f_base : MonoBehaviour
	{
		/// <summary>
		/// Reports the level reached in the current arena.
		/// </summary>
		public static void AnalyticsLevelUp()
		{
			FirebaseAnalytics.LogEvent("level_up", "level", GamePlay.levelNo);
		}

		/// <summary>
		/// Reports coins earned.
		/// </summary>
		public static void AnalyticsProgress(int amount)
		{
			FirebaseAnalytics.LogEvent("earn_virtual_currency", "value", amount);
		}
	}
}
