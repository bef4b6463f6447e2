// Stand-in for Unity 4's UnityEngine: vectors, quaternions, colours and maths helpers, on System.Numerics.
using System;
using System.Globalization;
using NM = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal NM.Vector3 N => new NM.Vector3(x, y, z);
		internal static Vector3 U(NM.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 zero => default;
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => N.Length();
		public float sqrMagnitude => N.LengthSquared();
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public static float Dot(Vector3 a, Vector3 b) => NM.Vector3.Dot(a.N, b.N);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && v == this;
		public override int GetHashCode() => N.GetHashCode();
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		internal NM.Quaternion N => new NM.Quaternion(x, y, z, w);
		static Quaternion U(NM.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
		const float D = MathF.PI / 180;
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		// Z, then X, then Y: q = qy*qx*qz
		public static Quaternion Euler(float x, float y, float z) => U(NM.Quaternion.CreateFromYawPitchRoll(y * D, x * D, z * D));
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		public static Quaternion Inverse(Quaternion q) => U(NM.Quaternion.Inverse(q.N));
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => U(NM.Quaternion.Lerp(a.N, b.N, Mathf.Clamp01(t)));
		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
		public static Quaternion LookRotation(Vector3 forward, Vector3 up) {
			if (forward.sqrMagnitude < 1e-12f) return identity;
			var f = NM.Vector3.Normalize(forward.N);
			var r = NM.Vector3.Cross(up.N, f);
			r = r.LengthSquared() < 1e-12f ? NM.Vector3.UnitX : NM.Vector3.Normalize(r);
			var u = NM.Vector3.Cross(f, r);
			return U(NM.Quaternion.CreateFromRotationMatrix(new NM.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => U(a.N * b.N);
		public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.U(NM.Vector3.Transform(v.N, q.N));
		public Vector3 eulerAngles {
			get {
				float m12 = 2 * (y * z - w * x), ex, ey, ez = 0;
				if (MathF.Abs(m12) < 0.99999f) {
					ex = MathF.Asin(-m12);
					ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				} else {
					ex = MathF.CopySign(MathF.PI / 2, -m12);
					ey = MathF.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
				}
				return new Vector3(Deg(ex), Deg(ey), Deg(ez));
			}
		}
		static float Deg(float r) {
			float d = r / D % 360;
			if (d < 0) d += 360;
			return d >= 360 ? 0 : d;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0);
		public static Color white => new Color(1, 1, 1);
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Matrix4x4 {
		internal NM.Matrix4x4 m;
		public static Matrix4x4 TRS(Vector3 p, Quaternion q, Vector3 s) =>
			new Matrix4x4 { m = NM.Matrix4x4.CreateScale(s.N) * NM.Matrix4x4.CreateFromQuaternion(q.N) * NM.Matrix4x4.CreateTranslation(p.N) };
	}

	public static class GUI {
		public static Matrix4x4 matrix;
	}

	public static class Mathf {
		public static float Clamp01(float v) => Clamp(v, 0, 1);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		public static float Abs(float v) => MathF.Abs(v);
		public static float Sin(float v) => MathF.Sin(v);
		public static int CeilToInt(float v) => (int)MathF.Ceiling(v);
		public static float MoveTowards(float c, float t, float d) => MathF.Abs(t - c) <= d ? t : c + MathF.Sign(t - c) * d;
	}

	public static class Random {
		static int s = Environment.TickCount;
		static System.Random r = new System.Random(s);
		public static int seed { get => s; set { s = value; r = new System.Random(value); } }
		/// <summary>
		/// Lies in [0, 1) here, while Unity's value may also be exactly 1.
		/// </summary>
		public static float value => (float)r.NextDouble();
		// the int form excludes max
		public static int Range(int min, int max) => max > min ? r.Next(min, max) : min;
		/// <summary>
		/// Built on value, so max is not normally reached, unlike Unity's float Range, which
		/// includes it.
		/// </summary>
		public static float Range(float min, float max) => min + (max - min) * value;
	}
}
