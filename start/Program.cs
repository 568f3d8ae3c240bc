// The start: the host's part of the game (what the Unity player and the scene file would do).
// Builds the scene, runs frames and reads typed commands from standard input.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		int? seed = null;
		string data = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "data"));
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
			else if (args[i] == "--data" && i + 1 < args.Length) data = Path.GetFullPath(args[++i]);
			else { Console.Error.WriteLine("usage: start [--seed N] [--data DIR]"); return 2; }
		}
		SceneHost host = new SceneHost(data, seed, Console.Out);
		host.Boot();
		Console.Out.WriteLine("> commands: click COMPONENT.METHOD [ARG...] | type OBJECT TEXT | slide OBJECT VALUE | tap X Y | wait SECONDS | screen | quit");
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.Out.WriteLine("> " + line);
			if (line == "quit") break;
			host.Command(line);
		}
		host.Quit();
		return 0;
	}
}
