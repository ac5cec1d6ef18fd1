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

		/// <param name="files">What the user gives the stand-ins in the data folder: name and text.</param>
		public static void Boot(bool clean = true, int level = 0, params (string Name, string Text)[] files)
		{
			if (clean && Directory.Exists(DataFolder))
			{
				Directory.Delete(DataFolder, true);
			}
			foreach (var file in files)
			{
				string path = Path.Combine(DataFolder, file.Name);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, file.Text);
			}
			GameHost.Boot(DataFolder, level);
		}
	}
}
