// Stand-in for UnityEngine's maths types (Vector3, Vector2, Quaternion, Color, Rect, Mathf, Random), as Unity defines them.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public void Normalize () {
			float length = Distance(this, new Vector3());
			this = length > 1e-5f ? this * (1 / length) : new Vector3();
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	// rotations are kept as Euler angles
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }

		/// <summary>
		/// In this stub, Euler keeps the three angles exactly as given, and eulerAngles returns
		/// them unchanged. In Unity, Euler builds a real rotation, and eulerAngles reads back as 0
		/// to 360 degrees, so Euler(0, 0, -45) comes back with z 315.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) {
			Quaternion q = new Quaternion();
			q.eulerAngles = new Vector3(x, y, z);
			return q;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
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
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp(t, 0, 1);
		}

		public static float LerpAngle (float a, float b, float t) {
			float delta = turn(b - a);
			if (delta > 180) delta -= 360;
			return a + delta * Clamp(t, 0, 1);
		}

		// degrees from 0 up to 360
		internal static float turn (float degrees) {
			float t = degrees % 360;
			return t < 0 ? t + 360 : t;
		}

		public static float MoveTowards (float current, float target, float maxDelta) {
			if (Math.Abs(target - current) <= maxDelta) return target;
			return current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Random {
		static System.Random dice = new System.Random();

		// max excluded
		public static int Range (int min, int max) {
			return max > min ? dice.Next(min, max) : min;
		}

		// between the two bounds, in either order
		public static float Range (float a, float b) {
			return a + (float)dice.NextDouble() * (b - a);
		}
	}
}
