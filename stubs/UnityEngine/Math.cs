// A stand-in for the Unity engine, not the engine: the vector, rotation and colour values that
// src/ uses, with System.Numerics doing the arithmetic.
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

		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }

		internal N.Vector3 n { get { return new N.Vector3(x, y, z); } }

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			N.Vector3 way = target.n - current.n;
			float distance = way.Length();
			return distance <= maxDistanceDelta ? target : new Vector3(current.n + way / distance * maxDistanceDelta);
		}
	}

	public struct Quaternion
	{
		internal N.Quaternion q;

		internal Quaternion(N.Quaternion q)
		{
			this.q = q;
		}

		/// <summary>Turns about z, then x, then y, in degrees.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			const float radians = System.MathF.PI / 180;
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(euler.y * radians, euler.x * radians, euler.z * radians));
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>Where a label would be drawn; nothing is drawn.</summary>
	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { }
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return System.Math.Abs(f);
		}
	}

	public static class Random
	{
		// A fixed seed, so that runs and tests repeat exactly.
		static readonly System.Random generator = new System.Random(1);

		/// <summary>A whole number from min up to, not including, max.</summary>
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}
}
