// Stand-in for the Android Goodies plug-in (phone dialogs; not rebuilt): a dialog is written to
// the log and its button is pressed; a toast is written to the log.
using System;
using UnityEngine;

namespace DeadMosquito.AndroidGoodies
{
	public static class AndroidAlertDialog
	{
		public static void ShowMessageDialog (string title, string message, string buttonText, Action onClick, Action onDismiss = null)
		{
			Debug.Log ("dialog: " + title + " / " + message + " [" + buttonText + "]");
			onClick ();
		}
	}

	public static class AndroidGoodiesMisc
	{
		public enum ToastLength
		{
			Short
		}

		public static void ShowToast (string text, ToastLength length)
		{
			Debug.Log ("toast: " + text);
		}
	}
}
