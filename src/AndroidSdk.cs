using UnityEngine;

/// <summary>
/// The Android activity that handles orders and the web view.
/// </summary>
public class AndroidSdk
{
	private static AndroidJavaObject Activity;

	public static AndroidJavaObject JavaObject
	{
		get
		{
			InitAndroidSdk();
			return Activity;
		}
	}

	public static void InitAndroidSdk()
	{
		if (Activity != null)
			return;
		AndroidJavaClass Player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		Activity = Player.GetStatic<AndroidJavaObject>("currentActivity");
	}
}
