/*
 * Saves a screenshot and shares it with a localized score line through the Android share chooser.
 * A coroutine polls each frame until the file exists, then builds a SEND intent carrying the image
 * and text.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using SmartLocalization;

/// <summary>
/// Shares a screenshot with the score through the phone's share sheet, once the screenshot file
/// is written.
/// </summary>
public class NativeShare : MonoBehaviour {

	public string screenshotName = "screenshot.png";

	public void ShareScreenshotWithScore (int score)
	{
		string path = Path.Combine (Application.persistentDataPath, screenshotName);
		// Deleting the old file first makes the poll wait for this capture instead of finding the
		// previous one.
		File.Delete (path);
		// On Android a bare file name is written under persistentDataPath, which is why path joins
		// that folder and the same name.
		Application.CaptureScreenshot (screenshotName);
		StartCoroutine (ShareWhenWritten (path, LanguageManager.Instance.GetTextValue ("SmartLocalization.Share1") + " " + score));
	}

	IEnumerator ShareWhenWritten (string path, string text)
	{
		// Checks once a frame with no limit, so if the file never appears the coroutine keeps
		// waiting.
		while (!File.Exists (path)) {
			yield return null;
		}
		AndroidJavaObject intent = new AndroidJavaObject ("android.content.Intent");
		intent.Call<AndroidJavaObject> ("setAction", "android.intent.action.SEND");
		intent.Call<AndroidJavaObject> ("setType", "image/png");
		AndroidJavaObject uri = new AndroidJavaClass ("android.net.Uri").CallStatic<AndroidJavaObject> ("parse", "file://" + path);
		intent.Call<AndroidJavaObject> ("putExtra", "android.intent.extra.STREAM", uri);
		intent.Call<AndroidJavaObject> ("putExtra", "android.intent.extra.TEXT", text);
		AndroidJavaObject chooser = new AndroidJavaClass ("android.content.Intent").CallStatic<AndroidJavaObject> ("createChooser", intent, "Share");
		AndroidJavaObject activity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");
		activity.Call ("startActivity", chooser);
	}
}
