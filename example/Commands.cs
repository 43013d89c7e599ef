using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The player's taps as typed commands; each runs at least one frame:
	/// wait S, tap, tap NAME, button METHOD [N], hit NAME, skip, show.
	/// </summary>
	public class Commands
	{
		/// <summary>A UI button outside the scene: tapping it selects it, as the engine does.</summary>
		readonly GameObject button = PlayerLoop.Prefab (new GameObject ("button"));

		public void Run (string line)
		{
			string[] words = line.Split (new [] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;
			Debug.Log ("> " + line.Trim ());
			string argument = words.Length > 1 ? words [1] : null;
			switch (words [0]) {
			case "wait":
				PlayerLoop.Run (float.Parse (argument, CultureInfo.InvariantCulture));
				break;
			case "tap":
				GameObject target = argument == null ? null : Find (argument, o => o.name == argument);
				PlayerLoop.Frame (target, argument == null || target != null);
				break;
			case "button":
				Press (argument, words.Skip (2).Select (int.Parse).Cast<object> ().ToArray ());
				break;
			case "hit":
				Hit (argument);
				break;
			case "skip":
				Heyzap.HZIncentivizedAd.CloseEarly = true;
				PlayerLoop.Frame ();
				break;
			case "show":
				Show ();
				break;
			default:
				Debug.Log ("unknown command: " + words [0]);
				PlayerLoop.Frame ();
				break;
			}
		}

		static GameObject Find (string name, Func<GameObject, bool> match)
		{
			GameObject found = PlayerLoop.Objects.FirstOrDefault (o => o.activeInHierarchy && match (o));
			if (found == null)
				Debug.Log ("no active object " + name);
			return found;
		}

		/// <summary>A tap on a UI button whose onClick calls the public method of the scene's script.</summary>
		void Press (string method, object[] args)
		{
			PlayerLoop.Frame (button);
			var target = PlayerLoop.Objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<Component> ())
				.Select (c => new { c, m = c.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance) })
				.FirstOrDefault (x => x.m != null && x.m.GetParameters ().Length == args.Length);
			if (target == null)
				Debug.Log ("no button calls " + method);
			else {
				try {
					target.m.Invoke (target.c, args);
				} catch (TargetInvocationException e) {
					Debug.LogError (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
				}
			}
			PlayerLoop.Frame ();
		}

		/// <summary>The scene's mover touches the nearest active object of that name or tag.</summary>
		static void Hit (string name)
		{
			GameObject mover = Scenes.Mover == null ? null : Scenes.Mover ();
			GameObject other = mover == null ? null : PlayerLoop.Objects.Where (o => o.activeInHierarchy && o != mover && (o.name == name || o.tag == name))
				.OrderBy (o => Vector3.Distance (o.transform.position, mover.transform.position)).FirstOrDefault ();
			if (other == null)
				Debug.Log ("no active object " + name);
			else
				PlayerLoop.Touch (mover, other);
			PlayerLoop.Frame ();
		}

		static void Show ()
		{
			foreach (GameObject o in PlayerLoop.Objects.Where (o => o.activeInHierarchy && o.GetComponent<UnityEngine.UI.Text> () != null))
				Debug.Log (o.name + ": " + o.GetComponent<UnityEngine.UI.Text> ().text);
			Debug.Log ("objects: " + string.Join (", ", PlayerLoop.Objects.Where (o => o.activeInHierarchy && !o.name.EndsWith ("(Clone)")).Select (o => o.name)));
			PlayerLoop.Frame ();
		}
	}
}
