// Stand-in for Unity's (UnityEngine) vectors, rotations, colours and maths.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator - (Vector2 a, Vector2 b) {
			return new Vector2 (a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0f);
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public static readonly Vector3 zero = new Vector3 (0f, 0f, 0f);
		public static readonly Vector3 one = new Vector3 (1f, 1f, 1f);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return (float)Math.Sqrt (x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 v, float f) {
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}

		// Degrees between the two, 0 to 180; 0 when either is zero.
		public static float Angle (Vector3 from, Vector3 to) {
			double lengths = (double)from.magnitude * to.magnitude;
			if (lengths == 0) {
				return 0f;
			}
			double cos = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
			return (float)(Math.Acos (Math.Clamp (cos, -1.0, 1.0)) * 180.0 / Math.PI);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp01 (t);
		}
	}

	// Only the Euler angles are kept, each in [0, 360).
	public struct Quaternion {
		private Vector3 angles;

		/// <summary>
		/// In this stub the angles read back exactly as they were set, wrapped into [0, 360). Unity
		/// stores a quaternion and derives the angles from it, so there a set x beyond 90 can read
		/// back as another triple of the same rotation.
		/// </summary>
		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
		}

		public static Quaternion Euler (Vector3 euler) {
			Quaternion rotation = new Quaternion ();
			rotation.eulerAngles = euler;
			return rotation;
		}

		private static float Wrap (float angle) {
			angle %= 360f;
			if (angle < 0f) {
				angle += 360f;
			}
			// -0 and a sum that rounds up to 360 both read 0.
			return angle == 0f || angle >= 360f ? 0f : angle;
		}
	}

	public static class Mathf {
		public static float Clamp01 (float t) {
			return Math.Clamp (t, 0f, 1f);
		}

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp01 (t);
		}

		// Goes the short way round.
		public static float LerpAngle (float a, float b, float t) {
			float delta = (b - a) % 360f;
			if (delta < 0f) {
				delta += 360f;
			}
			if (delta > 180f) {
				delta -= 360f;
			}
			return a + delta * Clamp01 (t);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public static readonly Color white = new Color (1f, 1f, 1f, 1f);

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
