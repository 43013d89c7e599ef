// Stand-in for the Unity engine's components and device services (not the engine): physics
// that the host drives (nothing moves by itself), renderer data kept as values, animators whose
// events the scene sets, sounds, the screen, and the Java bridge, which only logs (no phone here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode
	{
		Impulse
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		/// <summary>An impulse on a body of mass 1.</summary>
		public void AddForce (float x, float y, float z, ForceMode mode)
		{
			velocity = velocity + new Vector3 (x, y, z);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct Ray
	{
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		internal static Collider pointed;

		public static Vector3 gravity { get; set; } = new Vector3 (0, -9.81f, 0);

		/// <summary>Reports the collider that the host put under the pointer for this tap.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			// The ray is ignored; the hit is whatever collider the host set, whereas Unity traces
			// the ray through the scene.
			hit = new RaycastHit { collider = pointed };
			return pointed != null && pointed.gameObject.activeInHierarchy;
		}
	}

	public class Texture : Object
	{
	}

	public class Font : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();
		readonly Dictionary<string, float> floats = new Dictionary<string, float> ();

		public Material (string name)
		{
			this.name = name;
		}

		public Color GetColor (string property)
		{
			Color c;
			return colors.TryGetValue (property, out c) ? c : new Color (0, 0, 0, 0);
		}

		public void SetColor (string property, Color color)
		{
			colors [property] = color;
		}

		public Texture GetTexture (string property)
		{
			Texture t;
			return textures.TryGetValue (property, out t) ? t : null;
		}

		public void SetTexture (string property, Texture texture)
		{
			textures [property] = texture;
		}

		public float GetFloat (string property)
		{
			float f;
			return floats.TryGetValue (property, out f) ? f : 0;
		}

		public void SetFloat (string property, float value)
		{
			floats [property] = value;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> builtin = new Dictionary<string, Object> ();

		public static Object GetBuiltinResource (Type type, string path)
		{
			Object o;
			if (!builtin.TryGetValue (path, out o))
				builtin [path] = o = new Font { name = path };
			return o;
		}
	}

	public class Animator : Component
	{
		readonly Dictionary<string, Tuple<string, float>> events = new Dictionary<string, Tuple<string, float>> ();
		public readonly List<string> triggers = new List<string> ();

		/// <summary>Set by the scene: the clip that this trigger plays sends the message to this object when it ends.</summary>
		public void AddEvent (string trigger, string message, float clipLength)
		{
			events [trigger] = Tuple.Create (message, clipLength);
		}

		public void SetTrigger (string name)
		{
			triggers.Add (name);
			Tuple<string, float> e;
			if (events.TryGetValue (name, out e))
				PlayerLoop.Schedule (this, e.Item2, () => gameObject.SendMessage (e.Item1));
		}
	}

	public class AudioSource : Component
	{
		public float volume = 1;

		public void Play ()
		{
			// Only logs the source's name, and volume is never read; Unity plays the clip.
			Debug.Log ("sound: " + name);
		}
	}

	public class Light : Component
	{
	}

	public class ParticleEmitter : Component
	{
		public Vector3 worldVelocity;
	}

	public class Camera : Component
	{
		public Color backgroundColor;

		public static Camera main {
			get {
				return PlayerLoop.objects.Where (go => go.tag == "MainCamera" && go.activeInHierarchy)
					.Select (go => go.GetComponent<Camera> ()).FirstOrDefault (c => c != null);
			}
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			// The position is ignored and the ray holds nothing, unlike Unity, which builds a ray
			// through that screen point.
			return new Ray ();
		}
	}

	/// <summary>A portrait phone.</summary>
	public static class Screen
	{
		/// <summary>
		/// Fixed values, where Unity reports the device's real screen size.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public enum AndroidActivityIndicatorStyle
	{
		Small = 2
	}

	public static class Handheld
	{
		/// <summary>
		/// These three do nothing, where Unity shows and hides the phone's native activity spinner.
		/// </summary>
		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle style)
		{
		}

		public static void StartActivityIndicator ()
		{
		}

		public static void StopActivityIndicator ()
		{
		}
	}

	/// <summary>No phone here: each call is written to the log and answers the default value, or a stand-in for a returned Java object.</summary>
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject (string className, params object[] args)
		{
			this.className = className;
			Debug.Log ("android: new " + className + "(" + Join (args) + ")");
		}

		internal AndroidJavaObject (string className, bool logged)
		{
			this.className = className;
		}

		static string Join (object[] args)
		{
			return string.Join (", ", args.Select (a => a is AndroidJavaObject j ? j.className : Convert.ToString (a)));
		}

		T Answer<T> (string call, string methodName, object[] args)
		{
			Debug.Log ("android: " + className + call + methodName + "(" + Join (args) + ")");
			if (typeof (T) == typeof (AndroidJavaObject))
				return (T)(object)new AndroidJavaObject (methodName + " result", false);
			return default (T);
		}

		public void Call (string methodName, params object[] args)
		{
			Answer<object> (".", methodName, args);
		}

		public T Call<T> (string methodName, params object[] args)
		{
			return Answer<T> (".", methodName, args);
		}

		public void CallStatic (string methodName, params object[] args)
		{
			Answer<object> ("::", methodName, args);
		}

		public T CallStatic<T> (string methodName, params object[] args)
		{
			return Answer<T> ("::", methodName, args);
		}

		public T GetStatic<T> (string fieldName)
		{
			return Answer<T> ("::", fieldName, new object[0]);
		}

		/// <summary>
		/// Does nothing, where Unity releases the Java reference.
		/// </summary>
		public void Dispose ()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className, false)
		{
			Debug.Log ("android: class " + className);
		}
	}
}
