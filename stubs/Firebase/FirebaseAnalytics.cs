// Stand-in for Firebase Analytics: prints each event with its parameter.
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name, string parameterName, long parameterValue)
			=> Engine.Print($"Analytics: {name} {parameterName}={parameterValue}");
	}
}
