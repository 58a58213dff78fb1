// Stand-in for the Unity engine (Unity 4 API): vectors, rotations, rectangles, colours and maths.
using System;

namespace UnityEngine {
	/// <summary>
	/// Plain vector, rotation, rectangle, colour, maths and random-number value types, with which
	/// positions, angles and colours in the scenes are computed.
	/// </summary>
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	/// <summary>A 2D game turns only about z: Euler keeps the z angle and ignores x and y.</summary>
	public struct Quaternion {
		public float x, y, z, w;

		public static Quaternion identity { get { return Euler (0, 0, 0); } }

		public static Quaternion Euler (float x, float y, float z) {
			double half = z * Math.PI / 360;
			return new Quaternion { z = (float)Math.Sin (half), w = (float)Math.Cos (half) };
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center { get { return new Vector2 (x + width / 2, y + height / 2); } }
		public bool Contains (Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	/// <summary>
	/// This stub's Color has only r, g and b, unlike Unity's Color, which also has an alpha a that
	/// its three-argument constructor sets to 1.
	/// </summary>
	public struct Color {
		public float r, g, b;

		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; }

		public static Color green { get { return new Color (0, 1, 0); } }
		public static Color red { get { return new Color (1, 0, 0); } }

		public static Color Lerp (Color a, Color b, float t) {
			t = Math.Max (0, Math.Min (1, t));
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t);
		}
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
	}

	public static class Random {
		static System.Random random = new System.Random ();

		/// <summary>The maximum is excluded.</summary>
		public static int Range (int min, int max) { return random.Next (min, max); }
	}
}
