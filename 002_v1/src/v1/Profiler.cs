using System.Collections.Generic;
using System.Diagnostics;

namespace v1
{
	/// <summary>
	/// Named time spans: Start opens one, End closes it and logs how long it took. A span may end
	/// in a callback, long after it started.
	/// </summary>
	public static class Profiler
	{
		private static readonly Dictionary<string, Stopwatch> spans = new Dictionary<string, Stopwatch>();

		public static void Start(string name)
		{
			spans[name] = Stopwatch.StartNew();
		}

		public static void End(string name)
		{
			Stopwatch stopwatch;
			if (!spans.TryGetValue(name, out stopwatch))
			{
				return;
			}
			spans.Remove(name);
			stopwatch.Stop();
			UnityEngine.Debug.Log("[Profiler] " + name + ": " + stopwatch.ElapsedMilliseconds + " ms");
		}
	}
}
