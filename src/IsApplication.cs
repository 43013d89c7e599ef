using UnityEngine;

/// <summary>
/// Asks the phone's package manager whether it can launch the given package.
/// </summary>
public static class IsApplication
{
	public static bool Installed (string package)
	{
		using (AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject activity = player.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaObject manager = activity.Call<AndroidJavaObject> ("getPackageManager");
			return manager.Call<AndroidJavaObject> ("getLaunchIntentForPackage", package) != null;
		}
	}
}
