// Stand-in for the Java class com.unity3d.player.UnityPlayer: its currentActivity, which the payment
// SDK is handed.
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");
	}
}
