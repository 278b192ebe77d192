// Stand-in for the Unity engine: not the engine, only the members this project calls.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		/// <summary>
		/// t is clamped to 0..1.
		/// </summary>
		public static float Lerp(float a, float b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return a + (b - a) * t;
		}

		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	}
}
