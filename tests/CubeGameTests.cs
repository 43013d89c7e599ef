/*
 * Drives the cube-stacking game end to end through timed commands. Each test starts a scene
 * through Host, which wipes saved data and seeds the random generator. It then sends waits, taps,
 * forced collisions and button presses, and inspects the GAMEPLAY or HOWTO component found in the
 * scene. The helpers read the tower's colours, tap until a score appears, or overwrite the stack's
 * colours right after a drop so the match check sees a chosen pattern. Scene, prefs and log are
 * global, so each test starts its own scene before reading anything.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The cube game's jobs, driven through the example's scenes and commands.</summary>
	public class CubeGameTests
	{
		/// <summary>
		/// Returns the colour values of the first count cubes in cubes3d order; Take yields fewer
		/// entries when the list is shorter.
		/// </summary>
		static int[] Colors (GAMEPLAY game, int count)
		{
			return game.cubes3d.Take (count).Select (c => c.GetComponent<CUBEVALUES> ().cubecolor).ToArray ();
		}

		/// <summary>Taps until a colour clears, as a player would.</summary>
		static void ScoreOnce (Example.Commands commands, GAMEPLAY game)
		{
			// The loop ends when the score label leaves "0X", or after 60 tap-and-wait rounds (90
			// simulated seconds after the first 2). If no match comes in that time, the label
			// stays "0X" and the caller's assertion fails.
			commands.Do ("wait 2");
			for (int i = 0; i < 60 && game.scoreText.text == "0X"; i++)
				commands.Do ("tap\nwait 1.5");
		}

		/// <summary>
		/// The checks at 5.9 and 6.1 seconds bracket the switch from LOADGAME to GAME, pinning the
		/// splash delay between them.
		/// </summary>
		[Fact]
		public void SplashLoadsTheGameAfterSixSeconds ()
		{
			Example.Commands commands = Host.Start ("LOADGAME");
			commands.Do ("wait 5.9");
			Assert.Equal ("LOADGAME", PlayerLoop.Scene);
			commands.Do ("wait 0.2");
			Assert.Equal ("GAME", PlayerLoop.Scene);
			Assert.NotNull (Host.Find<GAMEPLAY> ());
		}

		[Fact]
		public void GameStartsATowerAndSlidesANewCube ()
		{
			Example.Commands commands = Host.Start ("GAME");
			var game = Host.Find<GAMEPLAY> ();
			// After 1.3 seconds the first six cubes form the tower and index 6 is the sliding
			// cube.
			commands.Do ("wait 1.3");
			int[] tower = Colors (game, 6);
			// Checks each triple (0,1,2) through (3,4,5), so no three neighbouring tower cubes
			// share a colour.
			for (int i = 2; i < 6; i++)
				Assert.False (tower [i] == tower [i - 1] && tower [i] == tower [i - 2]);
			Transform slider = game.cubes3d [6].transform;
			float x = slider.position.x;
			int color = game.cubes3d [6].GetComponent<CUBEVALUES> ().cubecolor;
			// Half a second later the slider has moved along x and its colour value differs, so it
			// changes colour while it slides.
			commands.Do ("wait 0.5");
			Assert.NotEqual (x, slider.position.x);
			Assert.NotEqual (color, game.cubes3d [6].GetComponent<CUBEVALUES> ().cubecolor);
		}

		[Fact]
		public void ThreeOfAColourClearAndScore ()
		{
			Example.Commands commands = Host.Start ("GAME");
			var game = Host.Find<GAMEPLAY> ();
			// Saved data was wiped by Host.Start, so the first clear makes the best 1 both on
			// screen and in PlayerPrefs.
			ScoreOnce (commands, game);
			Assert.Equal ("1X", game.scoreText.text);
			Assert.Equal ("+1", game.bonusText.text);
			Assert.Equal ("BEST 1", game.highscoreText.text);
			Assert.Equal (1, PlayerPrefs.GetInt ("highscore"));
		}

		/// <summary>Drops the sliding cube, then gives the stack these colours before it is checked.</summary>
		static GAMEPLAY Drop (params int[] colors)
		{
			Example.Commands commands = Host.Start ("GAME");
			var game = Host.Find<GAMEPLAY> ();
			// With seed 1, waiting 1.3 s reaches the sliding state and the tap drops cube 6. The
			// colours are overwritten at once, so the check that runs within the next 0.7 s sees
			// them.
			commands.Do ("wait 1.3\ntap");
			// colors[i] goes to cubes3d[i], so the last argument is the dropped cube's colour.
			for (int i = 0; i < colors.Length; i++)
				game.cubes3d [i].GetComponent<CUBEVALUES> ().cubecolor = colors [i];
			commands.Do ("wait 0.7");
			return game;
		}

		[Fact]
		public void AStackCheckFindsThreeOrFourOfAColour ()
		{
			// Colours 1,2,3,4,2,2,2 end in three 2s at indices 4 to 6, giving color_number 3,
			// detected_top 6 and detected_color 2.
			GAMEPLAY game = Drop (1, 2, 3, 4, 2, 2, 2);
			Assert.True (game.is_flick);
			Assert.Equal (new [] { 3, 6, 2 }, new [] { game.color_number, game.detected_top, game.detected_color });
			// Running the loop on lets the flick finish and the score reach 1X.
			PlayerLoop.Run (2);
			Assert.Equal ("1X", game.scoreText.text);

			// Colours 1,3,3,3,3,2,4 hold four 3s at indices 1 to 4, giving color_number 4 and
			// detected_top 4. The match need not include the dropped cube.
			game = Drop (1, 3, 3, 3, 3, 2, 4);
			Assert.Equal (new [] { 4, 4, 3 }, new [] { game.color_number, game.detected_top, game.detected_color });
		}

		[Fact]
		public void WithoutAMatchTheStackShiftsAndANewCubeComes ()
		{
			Example.Commands commands = Host.Start ("GAME");
			var game = Host.Find<GAMEPLAY> ();
			commands.Do ("wait 1.3\ntap");
			GameObject second = game.cubes3d [1], dropped = game.cubes3d [6];
			for (int i = 0; i < 7; i++)
				game.cubes3d [i].GetComponent<CUBEVALUES> ().cubecolor = i % 4 + 1;
			commands.Do ("wait 0.7");
			// With no match the stack shifts down one. The old second cube becomes index 0, the
			// dropped cube settles at index 5 with rownum 5, and a different cube fills index 6.
			Assert.False (game.is_flick);
			Assert.Equal (5, game.stack_size);
			Assert.Same (second, game.cubes3d [0]);
			Assert.Same (dropped, game.cubes3d [5]);
			Assert.NotSame (dropped, game.cubes3d [6]);
			Assert.Equal (5, game.cubes3d [5].GetComponent<CUBEVALUES> ().rownum);
		}

		[Fact]
		public void ACubeOnTheFloorEndsTheGame ()
		{
			Example.Commands commands = Host.Start ("GAME");
			var game = Host.Find<GAMEPLAY> ();
			// "hit FLOOR" forces the cube's contact with the floor-tagged object after the drop.
			commands.Do ("wait 2\ntap\nwait 1\nhit FLOOR\nwait 1");
			Assert.True (game.is_gameover);
			Assert.Contains ("in", game.GAMEOVERBG.GetComponent<Animator> ().triggers);
			Assert.Equal (1, Host.Count ("sound: over"));
			commands.Do ("tap\nwait 1");
			Assert.Equal (5, game.stack_size);
		}

		[Fact]
		public void RestartKeepsTheBestScore ()
		{
			Example.Commands commands = Host.Start ("GAME");
			ScoreOnce (commands, Host.Find<GAMEPLAY> ());
			commands.Do ("hit FLOOR\nwait 1\nbutton restart\nwait 0.1");
			// The component is looked up again after the restart instead of reusing the one held
			// before.
			var game = Host.Find<GAMEPLAY> ();
			Assert.Equal ("BEST 1", game.highscoreText.text);
			Assert.Equal ("0X", game.scoreText.text);
			Assert.False (game.is_gameover);
		}

		[Fact]
		public void TutorialTakesTapsOnTheArmedCubeOnly ()
		{
			Example.Commands commands = Host.Start ("HOWTO");
			var howto = Host.Find<HOWTO> ();
			GameObject cube2 = howto.cube2;
			// Tapping cube2 first, before its turn, leaves it alive (Unity's bool conversion is
			// true), keeps condition at 0 and spawns no explosion clone.
			commands.Do ("wait 1.5\ntap cube2\nwait 0.1");
			Assert.True (cube2);
			Assert.Equal (0, howto.condition);
			Assert.DoesNotContain (PlayerLoop.Objects, o => o.name == "boom(Clone)");
		}

		[Fact]
		public void TutorialClearsTheCubesThenStartsTheGame ()
		{
			Example.Commands commands = Host.Start ("HOWTO");
			var howto = Host.Find<HOWTO> ();
			GameObject cube3 = howto.cube3;
			// Tapping cube1, cube2, then cube5 with pauses destroys cube3 (so it converts to
			// false), shows t3 and leaves condition at -5. The next tap saves firstp as 15 and
			// loads GAME.
			commands.Do ("wait 1.5\ntap cube1\nwait 2\ntap cube2\nwait 2\ntap cube5\nwait 3");
			Assert.False (cube3);
			Assert.True (howto.t3.activeSelf);
			Assert.Equal (-5, howto.condition);
			commands.Do ("tap\nwait 0.1");
			Assert.Equal (15, PlayerPrefs.GetInt ("firstp"));
			Assert.Equal ("GAME", PlayerLoop.Scene);
		}
	}
}
