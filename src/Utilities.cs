/*
 * Static helpers for the purchase flow. bannerRemoved mirrors the PlayerPrefs key BannerRemoved:
 * Check reads it and sets the field true only when the key is 1, and RemoveBanner writes the key
 * and saves it. ShowAlert opens an Android dialog whose Ok button shows a toast.
 */
using UnityEngine;
using DeadMosquito.AndroidGoodies;

public static class Utilities
{
	public static bool bannerRemoved;

	public static void ShowAlert (string title, string message)
	{
		AndroidAlertDialog.ShowMessageDialog (title, message, "Ok", () => AndroidGoodiesMisc.ShowToast ("OK", AndroidGoodiesMisc.ToastLength.Short), null);
	}

	public static void Check ()
	{
		Debug.Log ("uti1");
		int result = PlayerPrefs.GetInt ("BannerRemoved");
        if (result == 1)
        {
            bannerRemoved = true;
        }
	}

	private static System.Action rp;

	public static void RemoveBanner ()
	{
		Debug.Log ("uti2");
		PlayerPrefs.SetInt ("BannerRemoved", 1);
		PlayerPrefs.Save ();
		bannerRemoved = true;
	}
}
