// Stands in for the Unity engine (UnityEngine.Random): a seeded pseudo-random source.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random();

		// A float in [min, max] (both ends included, as Unity).
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
		// An int in [min, max) (max excluded, as Unity); min when max <= min.
		public static int Range(int min, int max) { if (max <= min) return min; return s_Random.Next(min, max); }
		public static float value { get { return (float)s_Random.NextDouble(); } }
	}
}
