/*
 * Gives each test the same starting point. Start points persistentDataPath at a new temp folder,
 * wipes PlayerPrefs, seeds Random, routes Debug output into Log, loads the scene and returns the
 * command runner. Scenes are registered once, including an empty one for scene-free tests. This
 * state is static, so the assembly runs tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Starts a scene as the example does, with fresh saved data, a fixed seed and the log kept.</summary>
	public static class Host
	{
		public static readonly List<string> Log = new List<string> ();

		static Host ()
		{
			Scenes.RegisterAll ();
			PlayerLoop.Register ("empty", () => { });
		}

		public static Commands Start (string scene, int seed = 1)
		{
			Application.persistentDataPath = Path.Combine (Path.GetTempPath (), "scripts-tests-" + Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (Application.persistentDataPath);
			PlayerPrefs.DeleteAll ();
			UnityEngine.Random.InitState (seed);
			Debug.Output = Log.Add;
			Log.Clear ();
			PlayerLoop.Load (scene);
			return new Commands ();
		}

		public static void Do (this Commands commands, string lines)
		{
			// Runs each newline-separated command in order, so "wait 1.3\ntap" waits before
			// tapping.
			foreach (string line in lines.Split ('\n'))
				commands.Run (line);
		}

		public static T Find<T> () where T : UnityEngine.Object
		{
			return (T)UnityEngine.Object.FindObjectOfType (typeof (T));
		}

		public static GameObject Named (string name)
		{
			return PlayerLoop.Objects.FirstOrDefault (o => o.name == name);
		}

		public static int Count (string line)
		{
			return Log.Count (l => l == line);
		}
	}
}
