using System;
using System.IO;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The start: registers a builder for each scene, loads the first (the argument, LOADGAME by
	/// default) and reads commands from standard input, one a line, writing the log as it goes;
	/// the end of the input is the application quitting, which writes PlayerPrefs as the engine does.
	/// </summary>
	public static class Program
	{
		public static int Main (string[] args)
		{
			Application.persistentDataPath = Path.Combine (Environment.CurrentDirectory, "save");
			Directory.CreateDirectory (Application.persistentDataPath);
			Scenes.RegisterAll ();
			string first = args.Length > 0 ? args [0] : "LOADGAME";
			if (!PlayerLoop.IsScene (first)) {
				Console.Error.WriteLine ("unknown scene " + first + ": LOADGAME, GAME, HOWTO or MainSceneCOLORED");
				return 1;
			}
			PlayerLoop.Load (first);
			var commands = new Commands ();
			string line;
			while ((line = Console.ReadLine ()) != null)
				commands.Run (line);
			PlayerPrefs.Save ();
			return 0;
		}
	}
}
