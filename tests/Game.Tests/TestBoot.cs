using System;
using System.IO;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Boots the game as the host does. The game caches its data paths once per process, so every
	/// test of the process shares one data folder.
	/// </summary>
	public static class TestBoot
	{
		public static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

		public static void Boot(bool clean = true, int level = 0)
		{
			if (clean && Directory.Exists(DataFolder))
			{
				Directory.Delete(DataFolder, true);
			}
			GameHost.Boot(DataFolder, level);
		}
	}
}
