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

		/// <summary>
		/// Frames until done, for what answers in real time (the server), not in frames.
		/// </summary>
		public static void WaitFor(Func<bool> done)
		{
			for (int i = 0; i < 500 && !done(); i++)
			{
				GameHost.Frames(1);
				System.Threading.Thread.Sleep(10);
			}
		}
	}
}
