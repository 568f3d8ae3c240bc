// Stand-in for the Unity engine (UnityEngine): vectors, colours, Mathf, Random, Time, Debug,
// Screen, Application, Input. They compute for real.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }
		public static Quaternion Euler(float ex, float ey, float ez)
		{
			double r = Math.PI / 180.0;
			double cx = Math.Cos(ex * r / 2), sx = Math.Sin(ex * r / 2);
			double cy = Math.Cos(ey * r / 2), sy = Math.Sin(ey * r / 2);
			double cz = Math.Cos(ez * r / 2), sz = Math.Sin(ez * r / 2);
			return new Quaternion((float)(sx * cy * cz + cx * sy * sz), (float)(cx * sy * cz - sx * cy * sz),
				(float)(cx * cy * sz - sx * sy * cz), (float)(cx * cy * cz + sx * sy * sz));
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static int Abs(int a) { return Math.Abs(a); }
		public static float Abs(float a) { return Math.Abs(a); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Clamp(float v, float a, float b) { return v < a ? a : (v > b ? b : v); }
		public static int Clamp(int v, int a, int b) { return v < a ? a : (v > b ? b : v); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(params int[] values)
		{
			int m = values.Length > 0 ? values[0] : 0;
			foreach (int v in values) if (v < m) m = v;
			return m;
		}
		public static float Pow(float a, float b) { return (float)Math.Pow(a, b); }
		// Unity rounds halves to the even number, as Math.Round does.
		public static float Round(float a) { return (float)Math.Round(a); }
		public static float Sqrt(float a) { return (float)Math.Sqrt(a); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		// int: max excluded (and min when max <= min); float: max included.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so the result never reaches max, while Unity's float Range can
		/// return max itself.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Debug
	{
		// An error goes to whoever listens (the start prints it); to standard error only when nobody does.
		public static event Action<string> error_logged;
		public static void Log(object o) { Console.Error.WriteLine(o); }
		public static void LogWarning(object o) { Console.Error.WriteLine("WARNING: " + o); }
		public static void LogError(object o)
		{
			if (error_logged == null) Console.Error.WriteLine("ERROR: " + o);
			else error_logged(o == null ? "null" : o.ToString());
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1024 by 768 that callers may assign, while Unity's Screen is read-only and
		/// reports the real window size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public enum RuntimePlatform { WindowsPlayer, LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>
		/// These are plain assignable values, while Unity gives a read-only per-platform data
		/// folder and reports the platform that is actually running.
		/// </summary>
		public static string persistentDataPath = ".";
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		// Opens nothing: prints the address.
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Input
	{
		/// <summary>
		/// The caller sets this field, while Unity fills it from the real pointer each frame.
		/// </summary>
		public static Vector3 mousePosition;
	}
}
