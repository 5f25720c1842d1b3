// Stand-in of the Unity engine's math types (Vector3, Vector2, Quaternion, Matrix4x4, Color, Mathf,
// Random), with the members the game's scripts call.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized {
			// Zero only for an exactly zero vector here, unlike Unity, which also gives zero for
			// lengths below 1e-5.
			get { return magnitude > 0 ? this * (1 / magnitude) : new Vector3(); }
		}

		// In degrees, from 0 to 180.
		public static float Angle(Vector3 from, Vector3 to) {
			float lengths = from.magnitude * to.magnitude;
			if (lengths == 0)
				return 0;
			return (float)Math.Acos(Mathf.Clamp(Dot(from, to) / lengths, -1, 1)) * Mathf.Rad2Deg;
		}
		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
		public static Vector3 Project(Vector3 vector, Vector3 onNormal) {
			float sqr = onNormal.sqrMagnitude;
			return sqr > 0 ? onNormal * (Dot(vector, onNormal) / sqr) : new Vector3();
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public float sqrMagnitude { get { return x * x + y * y; } }
		public static float Angle(Vector2 from, Vector2 to) {
			return Vector3.Angle(from, to);
		}
		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// A rotation by angle degrees about axis.
		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			Vector3 u = axis.normalized * Mathf.Sin(angle * Mathf.Deg2Rad / 2);
			return new Quaternion(u.x, u.y, u.z, Mathf.Cos(angle * Mathf.Deg2Rad / 2));
		}
		// Rotates v: v + 2w (u x v) + 2 u x (u x v), u being the quaternion's vector part.
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}
		static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	// Only handed to Graphics.DrawMesh, which has nothing to draw on here, so it holds nothing.
	public struct Matrix4x4 {
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
			return new Matrix4x4();
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1) {
		}
		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Abs(float f) { return Math.Abs(f); }
		// 1 for 0 too, as in Unity.
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		// target - current in degrees, brought into -180 to 180.
		public static float DeltaAngle(float current, float target) {
			float delta = (target - current) % 360;
			return delta > 180 ? delta - 360 : delta < -180 ? delta + 360 : delta;
		}
	}

	// Seeded the same on every run, so that a run can be played again.
	public static class Random {
		internal const int seed = 1;
		internal static System.Random generator = new System.Random(seed);

		/// <summary>
		/// Never reaches 1 in this stub, unlike Unity, where Random.value can return 1.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }
		/// <summary>
		/// max is never reached in this stub, unlike Unity, whose float Range includes max.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}
		// max is left out.
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}
}
