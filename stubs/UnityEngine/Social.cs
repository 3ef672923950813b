// Stand-in for Unity's Social API, the door to the phone's game service (leaderboards and
// achievements). There is no service here: each report is printed, and answered as not delivered.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Social: score " + score + " on " + board);
			if (callback != null) callback(false);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Social: achievement " + achievementID + " " + progress + "%");
			if (callback != null) callback(false);
		}
	}
}
