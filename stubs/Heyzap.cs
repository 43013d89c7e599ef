// Stand-in for the Heyzap ads plug-in (not rebuilt): every call is written to the log. One
// rewarded video can be fetched; the player watches it to the end unless the host closes it early.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start (string publisherId, int options)
		{
			Debug.Log ("ad: start " + publisherId);
		}
	}

	public class HZBannerShowOptions
	{
		public const string POSITION_BOTTOM = "bottom";
		public string Position = POSITION_BOTTOM;
	}

	public static class HZBannerAd
	{
		public static void ShowWithOptions (HZBannerShowOptions options)
		{
			Debug.Log ("ad: banner shown at the " + options.Position);
		}

		public static void Hide ()
		{
			Debug.Log ("ad: banner hidden");
		}

		public static void Destroy ()
		{
			Debug.Log ("ad: banner destroyed");
		}
	}

	public static class HZInterstitialAd
	{
		public static void Show ()
		{
			Debug.Log ("ad: interstitial shown");
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener (string state, string tag);

		static bool ready, playing;

		/// <summary>Set by the host: the player closes the next video before its end.</summary>
		public static bool CloseEarly;

		public static void Fetch ()
		{
			Debug.Log ("ad: rewarded video fetched");
			ready = true;
		}

		public static bool IsAvailable ()
		{
			Debug.Log ("ad: rewarded video available: " + ready);
			return ready;
		}

		public static void Show ()
		{
			Debug.Log ("ad: rewarded video shown");
			playing = ready;
			ready = false;
		}

		/// <summary>A listener set while a video plays hears whether it was watched to the end.</summary>
		public static void SetDisplayListener (AdDisplayListener listener)
		{
			Debug.Log ("ad: rewarded video listener set");
			if (!playing)
				return;
			playing = false;
			string result = CloseEarly ? "incentivized_result_incomplete" : "incentivized_result_complete";
			CloseEarly = false;
			listener (result, "default");
		}
	}
}
