// Stand-in for the game engine's math types (UnityEngine): vectors, rotations, rays, rectangles,
// colours and random numbers, with the engine's conventions (Y up, angles in degrees, Euler order
// Z, X, Y). Not the engine; it holds only what the scripts and the host call.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z)
		{
		}

		internal N.Vector3 n => new N.Vector3(x, y, z);

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float magnitude => n.Length();

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.n * d);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		const float Rad = Mathf.Deg2Rad;
		internal N.Quaternion q;

		internal Quaternion(N.Quaternion q) => this.q = q;

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		/// <summary>Rotates z degrees about Z, then x about X, then y about Y.</summary>
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));

		public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.n), angle * Rad));

		public static Quaternion Inverse(Quaternion r) => new Quaternion(N.Quaternion.Inverse(r.q));

		public static Vector3 operator *(Quaternion r, Vector3 v) => new Vector3(N.Vector3.Transform(v.n, r.q));

		public Vector3 eulerAngles
		{
			get
			{
				var f = N.Vector3.Transform(N.Vector3.UnitZ, q);
				var u = N.Vector3.Transform(N.Vector3.UnitY, q);
				var r = N.Vector3.Transform(N.Vector3.UnitX, q);
				float x = MathF.Asin(Math.Clamp(-f.Y, -1f, 1f));
				// Looking straight up or down, yaw and roll turn about one axis: all of it goes to yaw.
				bool level = MathF.Abs(f.Y) < 0.9999f;
				float y = level ? MathF.Atan2(f.X, f.Z) : MathF.Atan2(-r.Z, r.X);
				float z = level ? MathF.Atan2(r.Y, u.Y) : 0;
				return new Vector3(Wrap(x), Wrap(y), Wrap(z));
			}
		}

		static float Wrap(float radians) => (radians / Rad % 360 + 360) % 360;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = new Vector3(N.Vector3.Normalize(direction.n));
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;

		public override string ToString() => $"{x},{y} {width}x{height}";
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public static Color red => new Color(1, 0, 0);
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Sin(float f) => MathF.Sin(f);
		public static float Cos(float f) => MathF.Cos(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public static class Random
	{
		static readonly System.Random source = new();

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max) => source.Next(min, max);
	}
}
