// Stand-in for the Unity engine's value types and small static helpers: vectors, colours, Mathf,
// Random, Debug, Screen and Time.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0f, 0f); } }

		public static Vector2 operator - (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0f);
		}

	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1f, 1f, 1f); } }

		public static Color black { get { return new Color (0f, 0f, 0f); } }

		public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f); } }

		public static implicit operator Color32 (Color c)
		{
			return new Color32 ((byte)Mathf.RoundToInt (c.r * 255f), (byte)Mathf.RoundToInt (c.g * 255f), (byte)Mathf.RoundToInt (c.b * 255f), (byte)Mathf.RoundToInt (c.a * 255f));
		}
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c)
		{
			return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}

		/// <summary>
		/// t is clamped to 0..1.
		/// </summary>
		public static Color32 Lerp (Color32 a, Color32 b, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color32 ((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
		}
	}

	public static class Mathf
	{
		public static int FloorToInt (float f)
		{
			return (int)Math.Floor (f);
		}

		public static int CeilToInt (float f)
		{
			return (int)Math.Ceiling (f);
		}

		public static int RoundToInt (float f)
		{
			return (int)Math.Round (f, MidpointRounding.ToEven);
		}

		public static float Pow (float f, float p)
		{
			return (float)Math.Pow (f, p);
		}

		public static float Clamp01 (float f)
		{
			return f < 0f ? 0f : (f > 1f ? 1f : f);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range (int min, int max)
		{
			return max <= min ? min : random.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.output.WriteLine (message);
		}
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }

		public static int height { get { return 1920; } }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
	}
}
