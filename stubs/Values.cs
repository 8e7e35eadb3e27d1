// Stand-in for Unity's value types and small statics (Vector2, Vector3, Color, Rect, Mathf, Random,
// Time, Screen): plain maths with the behaviour the game relies on. Not Unity.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3();
		public static Vector3 one => new Vector3(1, 1, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color green => new Color(0, 1, 0);
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static int Clamp(int value, int min, int max) => Math.Max(min, Math.Min(max, value));
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static void InitState(int seed) => random = new System.Random(seed);
		// ints leave the upper bound out, floats take it in
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
		public static float Range(float min, float max) => min + random.Next((1 << 24) + 1) / (float)(1 << 24) * (max - min);
	}

	// A frame is 1/60 s; the fixed step 0.02 s.
	public static class Time {
		/// <summary>
		/// A constant 1/60 s every frame, unlike Unity, which measures how long the last frame
		/// actually took.
		/// </summary>
		public static float deltaTime => 1 / 60f;
		public static float fixedDeltaTime => 0.02f;
		public static float time => Host.frame / 60f;
	}

	public static class Screen {
		/// <summary>
		/// A fixed 1080 by 1920 screen, where Unity reports the real one.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
	}
}
