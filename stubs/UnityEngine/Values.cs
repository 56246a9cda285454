// Stand-in for the Unity engine: vectors, rotation, rays, bounds, time and random numbers.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2 (0f, 0f); }
		}

		public static Vector2 one
		{
			get { return new Vector2 (1f, 1f); }
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0f);
		}

		public static Vector2 operator + (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator - (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator * (Vector2 a, float d)
		{
			return new Vector2 (a.x * d, a.y * d);
		}

		public static float Distance (Vector2 a, Vector2 b)
		{
			return Vector3.Distance (a, b);
		}

		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			return Vector3.MoveTowards (current, target, maxDistanceDelta);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3 (0f, 0f, 0f); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		/// <summary>
		/// Moves current toward target by at most maxDistanceDelta, landing on it when closer.
		/// </summary>
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance (current, target);
			if (distance <= maxDistanceDelta || distance == 0f) {
				return target;
			}
			return current + (target - current) * (maxDistanceDelta / distance);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity
		{
			// This stub's Quaternion has no components at all, so identity carries none of the (0,
			// 0, 0, 1) value Unity gives.
			get { return new Quaternion (); }
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public static class Time
	{
		public static float deltaTime
		{
			get { return Host.FrameMilliseconds / 1000f; }
		}
	}

	public static class Random
	{
		static readonly System.Random Generator = new System.Random ();

		/// <summary>
		/// An int from min up to, but not including, max.
		/// </summary>
		public static int Range (int min, int max)
		{
			return Generator.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			// NextDouble is below 1, so the result never reaches max, while Unity's float Range
			// can return max.
			return min + (float)Generator.NextDouble () * (max - min);
		}
	}
}
