/*
 * Builds each scene in code: RegisterAll gives PlayerLoop a builder for each of the four scene
 * names, and each builder makes the scene's script object, lets Fill create its named public
 * fields, then adds the components and arrays the script reads. The GAME and spiral builders also
 * point Mover at what `hit` moves. The LOADGAME and HOWTO builders leave Mover as it was, so a
 * value from an earlier scene can remain.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The scenes, built in code with just the objects and inspector values that the scripts read.
	/// Objects are named after the fields that hold them.
	/// </summary>
	public static partial class Scenes
	{
		/// <summary>What `hit` moves: the top cube of the stack, or the spiral game's ball.</summary>
		public static Func<GameObject> Mover;

		public static void RegisterAll ()
		{
			PlayerLoop.Register ("LOADGAME", () => new GameObject ("LOADGAME").AddComponent<LOADGAME> ());
			PlayerLoop.Register ("GAME", Game);
			PlayerLoop.Register ("HOWTO", Howto);
			PlayerLoop.Register ("MainSceneCOLORED", Spiral);
		}

		/// <summary>
		/// Sets the tag before the active state; active false gives an object that starts hidden.
		/// </summary>
		static GameObject Obj (string name, bool active = true, string tag = "Untagged", GameObject parent = null)
		{
			var go = new GameObject (name) { tag = tag };
			go.SetActive (active);
			if (parent != null)
				go.transform.parent = parent.transform;
			return go;
		}

		/// <summary>Gives each named field of the script an object of that name, or a component on one.</summary>
		static void Fill (object script, string fields)
		{
			// Names are split on single spaces, and GetField finds only public fields, so a
			// misspelt name leaves f null and the next line throws. Field types other than
			// Material and GameObject are added as components, so they must be component types.
			foreach (string name in fields.Split (' ')) {
				FieldInfo f = script.GetType ().GetField (name);
				if (f.FieldType == typeof (Material))
					f.SetValue (script, new Material (name));
				else if (f.FieldType == typeof (GameObject))
					f.SetValue (script, new GameObject (name));
				else
					f.SetValue (script, new GameObject (name).AddComponent (f.FieldType));
			}
		}

		static T[] Many<T> (int count, Func<int, T> make)
		{
			// Calls make with each index from 0 to count - 1; Many (4, k => ...) sees k = 0 to 3,
			// so names built from k + 1 run 1 to 4.
			return Enumerable.Range (0, count).Select (make).ToArray ();
		}

		static void Game ()
		{
			var gameplay = new GameObject ("GAMEPLAY").AddComponent<GAMEPLAY> ();
			Fill (gameplay, "finger taptoplay GAMEOVERBG GAMEOVERBG_OVERLAYS SCOREBOX floor opening bottom top point over jackpot success cheers click1 click2 scoreText highscoreText endscoreText bonusText material1 material2");
			gameplay.GAMEOVERBG.AddComponent<Animator> ();
			gameplay.SCOREBOX.AddComponent<Animator> ();
			gameplay.bonusText.gameObject.AddComponent<Animator> ();
			// The FLOOR tag lets `hit FLOOR` find the floor by its tag.
			gameplay.floor.tag = "FLOOR";
			gameplay.floor.AddComponent<Collider> ();
			gameplay.materials = Many (4, k => new Material ("colour" + (k + 1)));
			gameplay.gemsounds = Many (4, k => Obj ("gemsound" + (k + 1)).AddComponent<AudioSource> ());
			// Cube k gets material k and cubecolor k + 1, so cube3 uses colour3 and has value 3.
			gameplay.cubesPrefabs3d = Many (4, k => {
				GameObject cube = Obj ("cube" + (k + 1));
				cube.AddComponent<Renderer> ().material = gameplay.materials [k];
				cube.AddComponent<Rigidbody> ();
				cube.AddComponent<Collider> ();
				cube.AddComponent<CUBEVALUES> ().cubecolor = k + 1;
				return PlayerLoop.Prefab (cube).transform;
			});
			gameplay.cubes3d = new GameObject[7];
			gameplay.rend = new Renderer[7];
			gameplay.cubev = new CUBEVALUES[7];
			// Reads stack_size each time it is called, so `hit` follows the slot for the current
			// stack size.
			Mover = () => gameplay.cubes3d [gameplay.stack_size];
		}

		static void Howto ()
		{
			var howto = new GameObject ("HOWTO").AddComponent<HOWTO> ();
			Fill (howto, "cube1 cube2 cube3 cube4 cube5 cube6 cube7 cube8 cube9 cube10 cube11 cube12 cube13 cube14 finger finger2 t1 t2 t3 t4 t5 bottom top point jackpot cheers material1 material2 material3");
			for (int i = 1; i <= 14; i++) {
				var cube = (GameObject)typeof (HOWTO).GetField ("cube" + i).GetValue (howto);
				cube.AddComponent<Animator> ();
				cube.AddComponent<Collider> ();
				cube.AddComponent<Renderer> ();
			}
			// Inactive at the start, so `tap` and `hit` cannot find these until the script shows
			// them.
			foreach (GameObject hidden in new [] { howto.cube3, howto.cube4, howto.cube7, howto.cube14, howto.finger, howto.finger2, howto.t2, howto.t3, howto.t4, howto.t5 })
				hidden.SetActive (false);
			howto.boom = PlayerLoop.Prefab (Obj ("boom"));
			howto.boom2 = PlayerLoop.Prefab (Obj ("boom2"));
			// The MainCamera tag is what lets Camera.main return this camera.
			Obj ("Main Camera", tag: "MainCamera").AddComponent<Camera> ();
		}
	}
}
