// Stand-in for the Unity engine's math types (not the engine): vectors, quaternions, colours,
// Mathf and Random, with Unity's conventions (left-handed axes, degrees, Euler angles applied
// Z, then X, then Y).
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public float magnitude { get { return Mathf.Sqrt (x * x + y * y + z * z); } }

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			float m = axis.magnitude;
			float half = angle * Mathf.Deg2Rad / 2;
			float s = Mathf.Sin (half) / m;
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, Mathf.Cos (half));
		}

		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, Vector3.up) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, Vector3.forward);
		}

		public static Quaternion Euler (Vector3 euler)
		{
			return Euler (euler.x, euler.y, euler.z);
		}

		public static Quaternion Inverse (Quaternion q)
		{
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		/// <summary>The Euler angles (0 to 360) that Euler turns back into this rotation.</summary>
		public Vector3 eulerAngles {
			get {
				float sx = Mathf.Clamp (2 * (w * x - y * z), -1, 1);
				float ex = (float)System.Math.Asin (sx);
				float ey = Mathf.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				float ez = Mathf.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3 (Wrap (ex * Mathf.Rad2Deg), Wrap (ey * Mathf.Rad2Deg), Wrap (ez * Mathf.Rad2Deg));
			}
		}

		static float Wrap (float angle)
		{
			return (angle % 360 + 360) % 360;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color red { get { return new Color (1, 0, 0); } }

		public static Color Lerp (Color from, Color to, float t)
		{
			t = Mathf.Clamp (t, 0, 1);
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c)
		{
			return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;
		public const float Deg2Rad = (float)(System.Math.PI / 180);
		public const float Rad2Deg = (float)(180 / System.Math.PI);

		public static float Sqrt (float f) { return (float)System.Math.Sqrt (f); }
		public static float Pow (float f, float p) { return (float)System.Math.Pow (f, p); }
		public static float Atan2 (float y, float x) { return (float)System.Math.Atan2 (y, x); }
		public static float Sin (float f) { return (float)System.Math.Sin (f); }
		public static float Cos (float f) { return (float)System.Math.Cos (f); }
		public static float Abs (float f) { return System.Math.Abs (f); }
		public static float Floor (float f) { return (float)System.Math.Floor (f); }
		public static float Clamp (float value, float min, float max) { return System.Math.Min (System.Math.Max (value, min), max); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}

		/// <summary>The max is excluded.</summary>
		public static int Range (int min, int max)
		{
			return max <= min ? min : generator.Next (min, max);
		}
	}
}
