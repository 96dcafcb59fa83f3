// Plain stand-in of the game engine's math types, not the engine: only the members the game's scripts call;
// System.Numerics does the quaternion work.
using System;

namespace UnityEngine
{
	public record struct Vector2 (float x, float y)
	{
		public static Vector2 zero => default;
	}

	/// <summary>
	/// Equality here is the record's exact comparison of each field, unlike Unity, whose Vector3 ==
	/// counts vectors closer than about 1e-5 as equal.
	/// </summary>
	public record struct Vector3 (float x, float y, float z)
	{
		public static Vector3 zero => default;
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float sqrMagnitude => x * x + y * y + z * z;

		public void Normalize ()
		{
			float length = MathF.Sqrt(sqrMagnitude);
			this = length > 1e-5f ? this * (1 / length) : zero;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString () => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}

	public struct Quaternion
	{
		internal System.Numerics.Quaternion q;

		public static Quaternion identity => new Quaternion { q = System.Numerics.Quaternion.Identity };

		public static Vector3 operator * (Quaternion rotation, Vector3 point)
		{
			System.Numerics.Vector3 v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.q);
			return new Vector3(v.X, v.Y, v.Z);
		}
	}

	public struct Matrix4x4
	{
		internal System.Numerics.Matrix4x4 m;

		public static Matrix4x4 identity => new Matrix4x4 { m = System.Numerics.Matrix4x4.Identity };
	}

	public record struct Color (float r, float g, float b, float a)
	{
		public static Color blue => new Color(0, 0, 1, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f, 1);

		public static Color Lerp (Color a, Color b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public record struct Rect (float x, float y, float width, float height)
	{
		public override string ToString () => $"[{x:0.#}, {y:0.#}, {width:0.#}, {height:0.#}]";
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;

		// Goes up from 0 to length and back down, again and again.
		public static float PingPong (float t, float length)
		{
			float r = t - MathF.Floor(t / (length * 2)) * length * 2;
			return length - MathF.Abs(r - length);
		}
	}

	public static class Random
	{
		static readonly System.Random _random = new System.Random();

		public static float Range (float min, float max) => min + (float)_random.NextDouble() * (max - min);
	}
}
