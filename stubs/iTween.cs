// Small working replacement for the iTween tweening script: MoveTo, RotateTo and ScaleTo move
// the position, Euler rotation or local scale toward the table's x, y and z over "time"
// seconds, frame by frame, with the "easetype" (linear or easeInCubic); other keys are ignored.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInCubic
	}

	static readonly List<iTween> running = new List<iTween> ();

	string kind;
	Vector3 from, to;
	float duration, elapsed;
	EaseType ease;

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Launch (target, args, "move", target.transform.position);
	}

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Launch (target, args, "rotate", target.transform.eulerAngles);
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch (target, args, "scale", target.transform.localScale);
	}

	/// <summary>Ends every running tween where it stands.</summary>
	public static void Stop ()
	{
		foreach (iTween t in running)
			Destroy (t);
		running.Clear ();
	}

	static void Launch (GameObject target, Hashtable args, string kind, Vector3 from)
	{
		foreach (iTween old in running.FindAll (t => t.gameObject == target && t.kind == kind)) {
			running.Remove (old);
			Destroy (old);
		}
		var tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.from = from;
		tween.to = new Vector3 (Get (args, "x", from.x), Get (args, "y", from.y), Get (args, "z", from.z));
		if (kind == "rotate")
			tween.to = new Vector3 (Near (from.x, tween.to.x), Near (from.y, tween.to.y), Near (from.z, tween.to.z));
		tween.duration = Get (args, "time", 1);
		tween.ease = args.ContainsKey ("easetype") ? (EaseType)args ["easetype"] : EaseType.linear;
		running.Add (tween);
	}

	static float Get (Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey (key) ? System.Convert.ToSingle (args [key]) : otherwise;
	}

	/// <summary>The target angle the shortest way round from the current one.</summary>
	static float Near (float from, float to)
	{
		float d = ((to - from) % 360 + 540) % 360 - 180;
		return from + d;
	}

	void Update ()
	{
		if (!running.Contains (this))
			return;
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp (elapsed / duration, 0, 1);
		float e = ease == EaseType.easeInCubic ? t * t * t : t;
		Vector3 v = from + (to - from) * e;
		if (kind == "move")
			transform.position = v;
		else if (kind == "rotate")
			transform.rotation = Quaternion.Euler (v);
		else
			transform.localScale = v;
		if (t >= 1) {
			running.Remove (this);
			Destroy (this);
		}
	}
}
