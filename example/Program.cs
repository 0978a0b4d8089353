using System;

// Starts the game at the title scene, or at the scene named, and reads commands from standard input.
public static class Program
{
	public static int Main(string[] args)
	{
		Console.Write(Host.Start(args.Length > 0 ? args[0] : null));
		Console.WriteLine("ready; type a command (screen, click X Y, press/drag/release X Y, key NAME, type TEXT, tilt X Y Z, scroll N, wait N, quit)");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string said = Host.Run(line);
			if (said == null) break;
			Console.Write(said);
		}
		return 0;
	}
}
