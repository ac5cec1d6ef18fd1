/*
 * Reads the paired command-line flags, boots GameHost with the chosen data folder and level, and
 * then passes each line of the script file, or of standard input, to GameHost.Run. The loop stops
 * when the input ends or when Run returns false.
 */
using System;
using System.IO;

namespace Host
{
	/// <summary>
	/// dotnet run --project host -- [--level N] [--script FILE] [--data DIR]
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int level = 0;
			string script = null;
			string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
			// Flags are taken in pairs, so a last flag without a value is ignored, and an unknown
			// flag exits with code 2 before anything boots.
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--level":
						level = int.Parse(args[i + 1]);
						break;
					case "--script":
						script = args[i + 1];
						break;
					case "--data":
						data = Path.GetFullPath(args[i + 1]);
						break;
					default:
						Console.Error.WriteLine("usage: Host [--level N] [--script FILE] [--data DIR]");
						return 2;
				}
			}
			GameHost.Boot(data, level);
			TextReader input = script != null ? new StreamReader(script) : Console.In;
			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (!GameHost.Run(line, Console.Out))
				{
					break;
				}
			}
			return 0;
		}
	}
}
