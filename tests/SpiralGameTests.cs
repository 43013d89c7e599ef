/*
 * Covers the spiral jumping game in the MainSceneCOLORED scene. Launch resets Host state, writes
 * chosen PlayerPrefs, sets Container's static launch counters and purchase flags, and loads the
 * scene. Tests then tap, force collisions or press named buttons. They read back Container fields,
 * saved prefs and Host.Log lines such as sound, ad, dialog and URL entries. Several statics
 * outlive a test, so Launch and some tests reset them, and any test that turns store payment on
 * turns it off again.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
	/// <summary>The spiral game's jobs, driven through the example's scene and commands.</summary>
	public class SpiralGameTests
	{
		/// <summary>Starts the scene after the given launches of this run, with these saved values.</summary>
		static Example.Commands Launch (int launches = 0, bool first = false, params (string key, int value)[] saved)
		{
			// The empty scene is started first so Host resets prefs and log before saved values
			// are written and the real scene loads over them.
			Host.Start ("empty");
			foreach (var (key, value) in saved)
				PlayerPrefs.SetInt (key, value);
			// first: true clears is_launch, which the first-launch test treats as a fresh start
			// with sign-in and no banner.
			Container.is_launch = !first;
			// Both counters take the same value; tests use 1 to show the gift offer and 4 to show
			// the video offer.
			Container.video_ad_controller = Container.gift_controller = launches;
			// Statics that earlier tests may have set are cleared here, including store payment.
			Container.is_watched = Purchaser.is_restoring = Utilities.bannerRemoved = UnityPurchasing.PaidInTests = false;
			PlayerLoop.Load ("MainSceneCOLORED");
			var commands = new Example.Commands ();
			// The 0.1 s wait lets the scene's start-up run before the test inspects it.
			commands.Do ("wait 0.1");
			return commands;
		}

		/// <summary>
		/// Looked up on each read because Reload replaces the Container.
		/// </summary>
		static Container Game { get { return Host.Find<Container> (); } }

		static int Clones (string name)
		{
			// Instantiated copies carry the "(Clone)" suffix, so this counts spawned objects by
			// prefab name.
			return PlayerLoop.Objects.Count (o => o.name == name + "(Clone)");
		}

		[Fact]
		public void FirstLaunchSignsInOnceAndLaysTheFirstSlides ()
		{
			// The sign-in guard is static, so it is cleared for exactly one sign-in to be
			// observed.
			Container.isGooglePlayCalled = false;
			Example.Commands commands = Launch (first: true);
			Assert.Equal (1, Host.Count ("You've successfully logged in"));
			// A first launch lays three slides, pairs debris with triggers one to one, places at
			// least one gem, plays the opening sound and shows no banner.
			Assert.Equal (3, Clones ("slide"));
			Assert.True (Clones ("debris") > 0 && Clones ("debris") == Clones ("TRIGGER"));
			Assert.Contains (PlayerLoop.Objects, o => o.tag == "Gem");
			Assert.Equal (1, Host.Count ("sound: opening"));
			Assert.DoesNotContain ("ad: banner shown at the bottom", Host.Log);
			// On a first launch a tap does not start the game. After Reload, sign-in is not
			// repeated and the banner appears once.
			commands.Do ("tap\nwait 0.1");
			Assert.False (Game.is_game_start);
			commands.Do ("button Reload\nwait 0.1");
			Assert.Equal (1, Host.Count ("You've successfully logged in"));
			Assert.Equal (1, Host.Count ("ad: banner shown at the bottom"));
		}

		[Fact]
		public void LaunchRestoresWhatWasSaved ()
		{
			// Each saved key shows up after launch. Best and gems appear on the labels, ball 3 and
			// texture 2 are marked, and the texture list starts with pattern 2. Sound is off with
			// nothing played, and the new colour set avoids the three saved ones.
			Launch (saved: new [] { ("highscore", 12), ("gemscore", 30), ("characterid", 3), ("textureid", 2), ("is_sound_off", 1), ("prebgcolor", 1), ("preprebgcolor", 2), ("lastcolor", 3) });
			Container game = Game;
			Assert.Equal ("BEST 12", game.highscoreText.text);
			Assert.Equal ("30", game.gemscoreText.text);
			Assert.True (game.balls [3].activeSelf && game.checklockers [3].activeSelf && game.texturechecklockers [2].activeSelf);
			Assert.Equal ("pattern2-0", ColorManager.Instance.textures [0].name);
			Assert.True (game.SOUNDOFF.activeSelf && !game.SOUNDON.activeSelf);
			Assert.DoesNotContain (Host.Log, l => l.StartsWith ("sound:"));
			Assert.DoesNotContain (ColorManager.Instance.colorset, new [] { 1, 2, 3 });
		}

		static Container InLanguage (string culture)
		{
			// The UI culture is swapped only for the launch and restored in finally, so a failing
			// launch cannot leave later tests in another language.
			CultureInfo before = CultureInfo.CurrentUICulture;
			CultureInfo.CurrentUICulture = new CultureInfo (culture);
			try {
				Launch ();
				return Game;
			} finally {
				CultureInfo.CurrentUICulture = before;
			}
		}

		[Fact]
		public void LabelsFollowThePhoneLanguage ()
		{
			// Turkish and Chinese labels are translated, Chinese also switches font, and German
			// sets the best label's size to 100. French gets the English text. Changing to German
			// afterwards updates the label already on screen.
			Container game = InLanguage ("tr-TR");
			Assert.Equal ("EN İYİ 0", game.highscoreText.text);
			Assert.Equal ("ZIPLAMAK İÇİN DOKUN", Host.Named ("label").GetComponent<UnityEngine.UI.Text> ().text);
			game = InLanguage ("zh-CN");
			Assert.Equal ("最高分 0", game.highscoreText.text);
			Assert.Equal ("Arial.ttf", game.tapToPlay.font.name);
			game = InLanguage ("de-DE");
			Assert.Equal (100, game.highscoreText.fontSize);
			game = InLanguage ("fr-FR");
			Assert.Equal ("TAP TO JUMP", game.tapToPlay.text);
			SmartLocalization.LanguageManager.Instance.ChangeLanguage ("de");
			Assert.Equal ("TIPPEN ZUM SPRINGEN", Host.Named ("label").GetComponent<UnityEngine.UI.Text> ().text);
		}

		[Fact]
		public void OffersAndAdsComeOnTheirLaunches ()
		{
			// Launch counter 1 shows only the gift and 4 only the video offer. A saved
			// BannerRemoved of 1 keeps the banner hidden.
			Launch (launches: 1);
			Assert.True (Game.GIFT.activeSelf);
			Assert.False (Game.VIDEOAD.activeSelf);
			Launch (launches: 4);
			Assert.True (Game.VIDEOAD.activeSelf);
			Assert.False (Game.GIFT.activeSelf);
			Launch (saved: ("BannerRemoved", 1));
			Assert.DoesNotContain ("ad: banner shown at the bottom", Host.Log);
		}

		/// <summary>Puts the camera's ball at this angle around the spiral's axis for the camera to follow.</summary>
		static void MoveBall (GameCamera camera, float angle)
		{
			// Subtracting 180 puts angle 180 at (0,0,1) and angle 0 at (0,0,-1). ManualUpdate
			// makes the camera read the new position at once.
			float a = (angle - 180) * Mathf.Deg2Rad;
			camera.ball.transform.position = new Vector3 (Mathf.Sin (a), 0, Mathf.Cos (a));
			camera.ManualUpdate ();
		}

		[Fact]
		public void ATapStartsTheBallSpiralingAndATapJumpsOnceUntilItLands ()
		{
			Example.Commands commands = Launch ();
			Container game = Game;
			// The tap fires ballgo at once, but rotation starts later; by 3.5 s the camera has
			// turned more than a full circle.
			commands.Do ("tap\nwait 0.5");
			Assert.Contains ("ballgo", game.BallContainer.GetComponent<Animator> ().triggers);
			Assert.False (game.is_rotating);
			commands.Do ("wait 3");
			Assert.True (game.is_rotating);
			Assert.True (game.gameCamera.totalRotation > 360);
			MoveBall (game.gameCamera, 310);
			float turned = game.gameCamera.totalRotation;
			// From 310, the steps to 311, 358 and 2 add 1, 47 and 4 degrees, 52 in all. The
			// crossing from 358 to 2 counts as +4, not -356.
			foreach (float angle in new [] { 311f, 358f, 2f })
				MoveBall (game.gameCamera, angle);
			Assert.Equal (turned + 52, game.gameCamera.totalRotation, 2);
			Assert.True (game.BallContainer.transform.position.y < 0);
			Assert.True (Clones ("slide") > 3);
			Rigidbody body = game.fakeball.GetComponent<Rigidbody> ();
			// Two quick taps leave vertical speed at 5, so only one jump starts in the air. After
			// touching a slide, the next tap leaves it at 10.
			commands.Do ("tap\ntap");
			Assert.Equal (5, body.velocity.y);
			commands.Do ("hit slide\ntap");
			Assert.Equal (10, body.velocity.y);
		}

		[Fact]
		public void TriggersScoreGemsCountAndColoursFadeFromFive ()
		{
			Example.Commands commands = Launch (saved: ("highscore", 2));
			Container game = Game;
			// With a saved best of 2, one gem and four triggers give gems 1, score 4 and best 4. A
			// fifth trigger changes the colour set and plays success4 once.
			commands.Do ("tap\nwait 1.5\nhit Gem\nhit TRIGGER\nhit TRIGGER\nhit TRIGGER\nhit TRIGGER\nwait 0.5");
			Assert.Equal ("1", game.gemscoreText.text);
			Assert.Equal ("4", game.scoreText.text);
			Assert.Equal ("BEST 4", game.highscoreText.text);
			int colorset = ColorManager.Instance.colorset;
			commands.Do ("hit TRIGGER\nwait 0.5");
			Assert.NotEqual (colorset, ColorManager.Instance.colorset);
			Assert.Equal (1, Host.Count ("sound: success4"));
		}

		[Fact]
		public void DebrisEndsTheGame ()
		{
			Example.Commands commands = Launch (launches: 5, saved: ("gemscore", 200));
			Container game = Game;
			// Debris hides the ball, spawns one boom and shows the game-over panel with a reward
			// icon. It saves best 1 and keeps the 200 gems. The score report and the interstitial
			// each happen once.
			commands.Do ("tap\nwait 1.5\nhit TRIGGER\nhit debris\nwait 1");
			Assert.False (game.ball.activeSelf);
			Assert.Equal (1, Clones ("boom"));
			Assert.True (game.GAMEOVERBG.activeSelf && game.PLAYICON2.activeSelf && !game.PLAYICON.activeSelf);
			Assert.True (game.REWARDICON1.activeSelf || game.REWARDICON2.activeSelf);
			Assert.Equal (1, PlayerPrefs.GetInt ("highscore"));
			Assert.Equal (200, PlayerPrefs.GetInt ("gemscore"));
			Assert.Equal (1, Host.Count ("Reported score successfully"));
			Assert.Equal (1, Host.Count ("ad: interstitial shown"));
			// Further debris or gems after game over change nothing and repeat neither the over
			// sound nor the score report.
			commands.Do ("hit debris\nhit Gem\nwait 1");
			Assert.Equal (200, PlayerPrefs.GetInt ("gemscore"));
			Assert.Equal (1, Host.Count ("sound: over"));
			Assert.Equal (1, Host.Count ("Reported score successfully"));
			commands.Do ("button ShowLeaderBoard");
			Assert.Contains ("leaderboard: LEADERBOARD_ID best 1", Host.Log);
		}

		[Fact]
		public void SoundOffIsSavedAndHonoured ()
		{
			Example.Commands commands = Launch ();
			// Tapping SOUNDON saves is_sound_off as 1. After Reload the start sound stays silent
			// until SOUNDOFF is tapped, which plays it once.
			commands.Do ("tap SOUNDON");
			Assert.Equal (1, PlayerPrefs.GetInt ("is_sound_off"));
			commands.Do ("button Reload\nwait 0.1\ntap\nwait 0.1");
			Assert.Equal (0, Host.Count ("sound: start"));
			Assert.True (Game.SOUNDOFF.activeSelf);
			commands.Do ("button Reload\nwait 0.1\ntap SOUNDOFF");
			Assert.Equal (1, Host.Count ("sound: start"));
		}

		[Fact]
		public void AGiftAddsItsPoints ()
		{
			Example.Commands commands = Launch (launches: 1);
			// The gift shown on launch 1 is worth 50; tapping adds it to the gem label and hides
			// the offer.
			Assert.Equal ("50", Game.giftText.text);
			commands.Do ("tap GIFT");
			Assert.Equal ("50", Game.gemscoreText.text);
			Assert.False (Game.GIFT.activeSelf);
		}

		[Fact]
		public void GiftPointsFallByTenDownToTen ()
		{
			Launch ();
			Container game = Game;
			// From 20, the first call lowers giftpoint to 10 and saves it, and the second call
			// keeps it at the floor of 10.
			game.giftpoint = 20;
			game.giftpointcalc ();
			Assert.Equal (10, PlayerPrefs.GetInt ("giftpoint"));
			game.giftpointcalc ();
			Assert.Equal ("10", game.giftText.text);
		}

		[Fact]
		public void RewardedVideosGiveTwentyGems ()
		{
			Example.Commands commands = Launch (launches: 4);
			Container game = Game;
			// A finished video saves 20 gems at once and hides the logo. About 3 s later the logo
			// and spark return without the gift box.
			commands.Do ("tap VIDEOAD\nwait 0.1");
			Assert.Equal (20, PlayerPrefs.GetInt ("gemscore"));
			Assert.False (game.LOGO.activeSelf);
			commands.Do ("wait 3");
			Assert.True (game.LOGO.activeSelf && game.GIFT_SPARK.activeSelf && !game.GIFTBOX.activeSelf);
			Assert.Equal ("20", game.gemscoreText.text);

			commands = Launch (launches: 4);
			game = Game;
			// With skip sent before the tap, the video pays nothing and the start overlays and
			// ball come back.
			commands.Do ("skip\ntap VIDEOAD\nwait 0.1");
			Assert.Equal (0, PlayerPrefs.GetInt ("gemscore"));
			Assert.True (game.LOGO.activeSelf && game.GAMESTART_OVERLAYS.activeSelf && game.ball.activeSelf && !game.GIFTBOX.activeSelf);

			commands = Launch ();
			// From the game-over screen, the ad button also adds 20 gems and shows the second
			// spark.
			commands.Do ("tap\nwait 1.5\nhit debris\nwait 1\nbutton call_ad_gameover");
			Assert.Equal ("20", Game.gemscoreText.text);
			Assert.True (Game.GIFT_SPARK2.activeSelf);
		}

		[Fact]
		public void PanelsOpenAndClose ()
		{
			Example.Commands commands = Launch ();
			Container game = Game;
			// The balls, textures and overlays panels replace one another, and opening one hides
			// the banner. shutbg closes the panels and the game-over background.
			commands.Do ("tap balls");
			Assert.True (game.GAMEOVERBG_BALLS.activeSelf && game.is_start_back);
			commands.Do ("button LoadOverlays\ntap pattern");
			Assert.True (game.GAMEOVERBG_TEXTURES.activeSelf && !game.GAMEOVERBG_BALLS.activeSelf);
			commands.Do ("button LoadOverlays\nbutton LoadBalls");
			Assert.True (game.GAMEOVERBG_BALLS.activeSelf && !game.GAMEOVERBG_OVERLAYS.activeSelf);
			Assert.Contains ("ad: banner hidden", Host.Log);
			commands.Do ("button LoadTextures\nbutton shutbg");
			Assert.False (game.GAMEOVERBG_BALLS.activeSelf || game.GAMEOVERBG_TEXTURES.activeSelf || game.GAMEOVERBG.activeSelf);
		}

		[Fact]
		public void SelectionsAreSavedAndReloaded ()
		{
			Example.Commands commands = Launch ();
			// Choices are saved and applied: ball 5 becomes the active ball and texture 2 leads
			// the texture list.
			commands.Do ("button selectball5\nwait 0.1\nbutton selecttexture2\nwait 0.1");
			Assert.Equal (5, PlayerPrefs.GetInt ("characterid"));
			Assert.True (Game.ball == Game.balls [5] && Game.balls [5].activeSelf);
			Assert.Equal ("pattern2-0", ColorManager.Instance.textures [0].name);
		}

		[Fact]
		public void UnlockingCostsTwoHundredGems ()
		{
			Example.Commands commands = Launch (saved: ("gemscore", 400));
			Container game = Game;
			// 400 gems buy ball 3 and texture 4 at 200 each, and the check mark moves from ball 0
			// to ball 3. Texture 5 then fails with the error sound and gems at 0, and ball 6 fails
			// again for a second error sound.
			commands.Do ("button unlockball3\nbutton unlocktexture4\nbutton unlocktexture5");
			Assert.Equal (1, game.is_unlocked [3]);
			Assert.True (!game.lockers [3].activeSelf && game.checklockers [3].activeSelf && !game.checklockers [0].activeSelf);
			Assert.Equal (1, PlayerPrefs.GetInt ("is_unlocked3"));
			Assert.Equal (1, game.is_unlocked_texture [4]);
			Assert.Equal (0, game.is_unlocked_texture [5]);
			Assert.Equal (1, Host.Count ("sound: errorsound"));
			Assert.Equal ("0", game.gemscoreText.text);
			commands.Do ("button unlockball6");
			Assert.Equal (0, game.is_unlocked [6]);
			Assert.Equal (2, Host.Count ("sound: errorsound"));
		}

		[Fact]
		public void SocialBallsAndUnlockAll ()
		{
			Example.Commands commands = Launch ();
			Container game = Game;
			// Balls 1 and 2 unlock by opening social page links instead of spending gems; the 0.6
			// s waits let each unlock land. Unlock-all then hides every ball and texture locker.
			commands.Do ("button unlockball1\nwait 0.6\nbutton unlockball 2\nwait 0.6");
			Assert.Contains ("open url: fb://page/PAGE_ID", Host.Log);
			Assert.Contains ("open url: twitter://user?screen_name=telbetorgames", Host.Log);
			Assert.Equal (new [] { 1, 1 }, new [] { game.is_unlocked [1], game.is_unlocked [2] });
			Assert.Equal (1, PlayerPrefs.GetInt ("is_unlocked2"));
			commands.Do ("button unlockallballs\nbutton unlockalltextures");
			Assert.DoesNotContain (game.lockers.Concat (game.texturelockers), l => l.activeSelf);
		}

		[Fact]
		public void CheckLocksFlagsWhatIsStillLocked ()
		{
			// is_unlocked1 to is_unlocked15 are all saved as 1; with these, reward1 ends false and
			// reward2 true.
			Launch (saved: Enumerable.Range (1, 15).Select (i => ("is_unlocked" + i, 1)).ToArray ());
			Assert.False (Game.reward1);
			Assert.True (Game.reward2);
		}

		[Fact]
		public void RateShareAndLeaderboard ()
		{
			Example.Commands commands = Launch ();
			// Rate opens the store page. Share saves screenshot.png in the data folder, puts the
			// score of 0 into the share text and starts a chooser, all read from the log.
			commands.Do ("button rateme\nbutton share\nwait 0.1");
			Assert.Contains ("open url: market://details?id=com.telbetor.spiral", Host.Log);
			Assert.True (File.Exists (Path.Combine (Application.persistentDataPath, "screenshot.png")));
			Assert.Contains ("android: android.content.Intent.putExtra(android.intent.extra.TEXT, Can you beat my score? I made 0)", Host.Log);
			Assert.Contains (Host.Log, l => l.EndsWith (".startActivity(createChooser result)"));
		}

		[Fact]
		public void RemovingAdsIsPaidOnlyWhenTheStorePays ()
		{
			Example.Commands commands = Launch ();
			// Without store payment the purchase is declined and BannerRemoved stays 0.
			commands.Do ("tap purchase");
			Assert.Contains ("OnPurchaseFailed: FAIL. Product: 'spiral_iap_ra', PurchaseFailureReason: PaymentDeclined", Host.Log);
			Assert.Equal (0, PlayerPrefs.GetInt ("BannerRemoved"));

			// With payment, the banner is destroyed and BannerRemoved is saved as 1, and buying
			// again shows the already-purchased dialog. The log is cleared so only lines from the
			// reload count. Payment is switched off at the end because the flag is static.
			UnityPurchasing.PaidInTests = true;
			commands.Do ("tap purchase");
			Assert.Contains ("ad: banner destroyed", Host.Log);
			Assert.Equal (1, PlayerPrefs.GetInt ("BannerRemoved"));
			commands.Do ("tap purchase");
			Assert.Contains ("dialog: Already purchased / The ads are already removed. [Ok]", Host.Log);
			Host.Log.Clear ();
			commands.Do ("button Reload\nwait 0.1");
			Assert.DoesNotContain ("ad: banner shown at the bottom", Host.Log);
			UnityPurchasing.PaidInTests = false;
		}

		[Fact]
		public void ARestoredPurchaseShowsTheAlert ()
		{
			Example.Commands commands = Launch ();
			// restore_IAP sets is_restoring, so the next paid purchase shows the restored dialog
			// and a toast instead of a plain purchase.
			commands.Do ("button restore_IAP");
			Assert.True (Purchaser.is_restoring);
			UnityPurchasing.PaidInTests = true;
			commands.Do ("tap purchase");
			UnityPurchasing.PaidInTests = false;
			Assert.Contains ("dialog: Purchase restored / The ads have been removed. [Ok]", Host.Log);
			Assert.Contains ("toast: OK", Host.Log);
		}

		[Fact]
		public void GemsTurnAtTheirSpeed ()
		{
			Launch ();
			GameObject gem = PlayerLoop.Objects.First (o => o.tag == "Gem");
			float y = gem.transform.eulerAngles.y;
			// One second turns a gem 10 degrees about y. Adding 360 before % 360 handles the wrap,
			// so 355 to 5 still gives 10.
			PlayerLoop.Run (1);
			Assert.Equal (10, (gem.transform.eulerAngles.y - y + 360) % 360, 2);
		}

		[Fact]
		public void TestScriptLogsTheBallSpeed ()
		{
			Example.Commands commands = Launch ();
			// The probe logs the fakeball's velocity: zero before the jump, and (0,5,0) as the
			// last line after the jump tap.
			test probe = Game.fakeball.AddComponent<test> ();
			probe.ball = Game.fakeball;
			commands.Do ("tap\nwait 1.5\ntap");
			Assert.Contains ("speed: (0.0, 0.0, 0.0)", Host.Log);
			Assert.Equal ("speed: (0.0, 5.0, 0.0)", Host.Log.Last ());
		}

		[Fact]
		public void ColourSetsCycleAndFade ()
		{
			Launch ();
			ColorManager colors = ColorManager.Instance;
			// For lastcolor 0 to 5, ColorTransition picks the next set from the fixed order
			// 1,5,0,4,2,3 and keeps the old value in prelastcolor; lastcolor 2, for example, gives
			// set 0.
			int[] next = { 1, 5, 0, 4, 2, 3 };
			for (int set = 0; set < 6; set++) {
				colors.lastcolor = set;
				colors.ColorTransition ();
				Assert.Equal (next [set], colors.colorset);
				Assert.Equal (set, colors.prelastcolor);
			}
			// The last pick, from lastcolor 5, is set 3. After 2 s of fading, the slide colour and
			// cylinder texture come from set 3 and the blend is back at 0.
			PlayerLoop.Run (2);
			Assert.Equal (ColorManager.hexToColor (colors.slidecolor [3]), colors.slideMaterial.GetColor ("_FrontColor"));
			Assert.Same (colors.textures [3], colors.cylinderMaterial.GetTexture ("_MainTex"));
			Assert.Equal (0, colors.cylinderMaterial.GetFloat ("_Blend"));
		}

		[Fact]
		public void ColourInitializeAvoidsTheLastThreeSets ()
		{
			Launch ();
			ColorManager colors = ColorManager.Instance;
			// Across 20 seeds, with recent sets 0, 1 and 2, ColorInitialize never picks one of
			// them. It shifts the history: preprebgcolor takes the old prebgcolor 0, and
			// prebgcolor and lastcolor both take the new set.
			for (int seed = 0; seed < 20; seed++) {
				UnityEngine.Random.InitState (seed);
				colors.prebgcolor = colors.colorset = 0;
				colors.preprebgcolor = 1;
				colors.lastcolor = 2;
				colors.ColorInitialize ();
				Assert.DoesNotContain (colors.colorset, new [] { 0, 1, 2 });
				Assert.Equal (new [] { 0, colors.colorset, colors.colorset }, new [] { colors.preprebgcolor, colors.prebgcolor, colors.lastcolor });
			}
		}
	}
}
