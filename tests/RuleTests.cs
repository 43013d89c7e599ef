/*
 * Checks rules that run without a game scene: hex colour parsing, the cube contact rule, banner
 * removal read back on a later launch, and the single promotion call. Each test calls Host.Start,
 * mostly with the empty scene, to get fresh prefs and a fresh log first.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The rules that need no scene, through the first commit's code.</summary>
	public class RuleTests
	{
		[Fact]
		public void HexToColorReadsEightDigitsWithOrWithoutPrefix ()
		{
			// All three spellings give r 1, g 128/255, b 0, a 1, so a "#" or "0x" prefix is
			// skipped; six digits throw instead.
			foreach (string hex in new [] { "FF8000FF", "#FF8000FF", "0xFF8000FF" }) {
				Color c = ColorManager.hexToColor (hex);
				Assert.Equal (new [] { 1f, 128 / 255f, 0f, 1f }, new [] { c.r, c.g, c.b, c.a });
			}
			Assert.Throws<ArgumentOutOfRangeException> (() => ColorManager.hexToColor ("#FF8000"));
		}

		/// <summary>
		/// Builds a cube on row 3 and an object with the given tag and, when otherRow is set, a
		/// cube row. One frame runs, then the two touch, and the method returns whether the cube
		/// flagged a failure.
		/// </summary>
		static bool Contact (string otherTag, int? otherRow)
		{
			Host.Start ("empty");
			var cube = new GameObject ("cube").AddComponent<CUBEVALUES> ();
			cube.rownum = 3;
			var other = new GameObject ("other") { tag = otherTag };
			other.AddComponent<Collider> ();
			if (otherRow != null)
				other.AddComponent<CUBEVALUES> ().rownum = otherRow.Value;
			PlayerLoop.Frame ();
			PlayerLoop.Touch (cube.gameObject, other);
			return cube.hit_floor;
		}

		[Fact]
		public void ACubeFailsOnTheFloorOrOnACubeNotOneRowAway ()
		{
			// From row 3, rows 2 and 4 are one away and pass. The same row 3, row 5 and the floor
			// fail. An object with no cube component neither fails nor logs an error.
			Assert.True (Contact ("FLOOR", 0));
			Assert.False (Contact ("Untagged", 2));
			Assert.False (Contact ("Untagged", 4));
			Assert.True (Contact ("Untagged", 3));
			Assert.True (Contact ("Untagged", 5));
			Assert.False (Contact ("Untagged", null));
			Assert.DoesNotContain (Host.Log, line => line.StartsWith ("error: "));
		}

		[Fact]
		public void RemovedBannerIsReadBackFromSavedPrefs ()
		{
			Host.Start ("empty");
			// RemoveBanner writes PlayerPrefs.txt into the data folder. Copying that file to a
			// fresh folder and running Check acts as a later launch reading the flag back. The
			// static flag is reset at the end for other tests.
			string saved = Application.persistentDataPath;
			Utilities.RemoveBanner ();
			Utilities.bannerRemoved = false;
			Application.persistentDataPath = Path.Combine (saved, "next start");
			Directory.CreateDirectory (Application.persistentDataPath);
			File.Copy (Path.Combine (saved, "PlayerPrefs.txt"), Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"));
			Utilities.Check ();
			Assert.True (Utilities.bannerRemoved);
			Utilities.bannerRemoved = false;
		}

		[Fact]
		public void PromotionIsShownOnceARun ()
		{
			Host.Start ("empty");
			// showCount is a private static that outlives each test, so it is zeroed by reflection
			// before three requests produce one call.
			typeof (TelbetorPromo).GetField ("showCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, 0);
			for (int i = 0; i < 3; i++)
				TelbetorPromo.RequestTelbetorPromo ();
			Assert.Equal (1, Host.Count ("android: com.telbetor.promotion.Unity3d.Unity3dHelper::showPromotion()"));
		}
	}
}
