// Stand-in for the Unity engine's object model (not the engine): objects, game objects,
// components, the transform hierarchy and MonoBehaviour. A destroyed object equals null, as in
// the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool IsGone { get { return destroyed; } }

		internal static bool Alive (Object o)
		{
			return !ReferenceEquals (o, null) && !o.IsGone;
		}

		public static bool operator == (Object a, Object b)
		{
			if (!Alive (a) || !Alive (b))
				return !Alive (a) && !Alive (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return Alive (o);
		}

		public override bool Equals (object other)
		{
			return other is Object o ? this == o : other == null && !Alive (this);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		/// <summary>Clones a game object into the scene.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = source.Clone (null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component part && !(part is Transform))
					CopyFields (part, (Component)pair.Value, map);
			PlayerLoop.WakeUp (copy);
			return copy;
		}

		/// <summary>Removes the object at the end of the frame.</summary>
		public static void Destroy (Object obj)
		{
			if (Alive (obj))
				PlayerLoop.destroyQueue.Add (obj);
		}

		public static Object FindObjectOfType (Type type)
		{
			foreach (GameObject go in PlayerLoop.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType (c) && Alive (c))
							return c;
			return null;
		}

		/// <summary>Copies a component's field values; references to parts of the cloned tree go to their clones.</summary>
		static void CopyFields (Component original, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = original.GetType (); t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue (original);
					Object clone;
					if (value is Object o && map.TryGetValue (o, out clone))
						value = clone;
					f.SetValue (copy, value);
				}
			if (copy is MonoBehaviour b)
				b.awoken = b.started = false;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool prefab;
		bool active = true;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			components.Add (new Transform { gameObject = this });
			PlayerLoop.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
			if (value)
				PlayerLoop.WakeUp (this);
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T> ()
		{
			return (T)(object)GetComponent (typeof (T));
		}

		public T[] GetComponents<T> ()
		{
			return components.Where (c => !c.destroyed).OfType<T> ().ToArray ();
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (r.type) == null)
					AddComponent (r.type);
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			PlayerLoop.WakeUp (this);
			return c;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		/// <summary>Calls the method on every behaviour of this object that has it, unless the object is inactive.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour b)
					PlayerLoop.Call (b, methodName, value == null ? new object[0] : new [] { value });
		}

		internal GameObject Clone (Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (name) { tag = tag, active = active };
			map [this] = copy;
			map [transform] = copy.transform;
			copy.transform.parentTransform = parent;
			if (parent != null)
				parent.children.Add (copy.transform);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
				if (!(c is Transform)) {
					var cc = (Component)Activator.CreateInstance (c.GetType ());
					cc.gameObject = copy;
					copy.components.Add (cc);
					map [c] = cc;
				}
			foreach (Transform child in transform.children)
				child.gameObject.Clone (copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool IsGone { get { return destroyed || gameObject.destroyed; } }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public override string name { get { return gameObject.name; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale (parent.localScale, localPosition); }
			set {
				if (parent == null)
					localPosition = value;
				else {
					Vector3 d = Quaternion.Inverse (parent.rotation) * (value - parent.position);
					localPosition = new Vector3 (d.x / parent.localScale.x, d.y / parent.localScale.y, d.z / parent.localScale.z);
				}
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public void Rotate (Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler (eulerAngles);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			Rotate (new Vector3 (xAngle, yAngle, zAngle));
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent (Type type)
		{
			this.type = type;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal bool stopped;
		internal int resumeFrame;
		internal double resumeTime;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return PlayerLoop.StartRoutine (this, routine, null);
		}

		public Coroutine StartCoroutine (string methodName)
		{
			return PlayerLoop.StartRoutine (this, (IEnumerator)PlayerLoop.Call (this, methodName, new object[0]), methodName);
		}

		public void StopCoroutine (string methodName)
		{
			foreach (Coroutine c in PlayerLoop.coroutines)
				if (c.owner == this && c.methodName == methodName)
					c.stopped = true;
		}

		public void StopAllCoroutines ()
		{
			foreach (Coroutine c in PlayerLoop.coroutines)
				if (c.owner == this)
					c.stopped = true;
		}

		/// <summary>Calls the method by name after the given game time.</summary>
		public void Invoke (string methodName, float time)
		{
			PlayerLoop.Schedule (this, time, () => PlayerLoop.Call (this, methodName, new object[0]));
		}
	}
}
