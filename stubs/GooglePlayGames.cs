// Stand-in for the Google Play Games plug-in (sign-in and leaderboards; not rebuilt): the local
// player is signed in at once, and each leaderboard keeps its best reported score.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build ()
			{
				return new PlayGamesClientConfiguration ();
			}
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			/// <summary>
			/// Never fails, unlike the real plug-in's sign-in.
			/// </summary>
			public void Authenticate (Action<bool> callback)
			{
				authenticated = true;
				callback (true);
			}
		}

		readonly Dictionary<string, long> best = new Dictionary<string, long> ();
		readonly LocalUser user = new LocalUser ();

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance { get; private set; }

		public static void InitializeInstance (BasicApi.PlayGamesClientConfiguration configuration)
		{
			Instance = new PlayGamesPlatform ();
		}

		public static PlayGamesPlatform Activate ()
		{
			if (Instance == null)
				Instance = new PlayGamesPlatform ();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			long old;
			if (!best.TryGetValue (board, out old) || score > old)
				best [board] = score;
			callback (true);
		}

		/// <summary>
		/// Only logs the stored best, where the real plug-in opens the leaderboard screen.
		/// </summary>
		public void ShowLeaderboardUI (string board)
		{
			long score;
			best.TryGetValue (board, out score);
			Debug.Log ("leaderboard: " + board + " best " + score);
		}
	}
}
