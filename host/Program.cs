// The start: plays Unity's part for the game's scripts and no more. It sets the screen size, loads
// scene 0, runs frames, and reads typed commands from standard input, one a line (see Host.Help).
//   dotnet run --project host -- [--width 1280] [--height 800] [--prefs FILE] [--layouts DIR]
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Host host = new Host(Console.Out);
		int width = 1280, height = 800;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--width": width = int.Parse(args[i + 1]); break;
				case "--height": height = int.Parse(args[i + 1]); break;
				case "--prefs": UnityEngine.PlayerPrefs.Path = args[i + 1]; break;
				case "--layouts": UnityEngine.Hosting.Runtime.LayoutFolder = args[i + 1]; break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		host.Start(width, height);
		string line;
		while (!host.HasQuit && (line = Console.ReadLine()) != null)
			host.Execute(line);
		if (!host.HasQuit)
			host.Execute("quit");
		return 0;
	}
}
