// The start: boots the game as the Unity engine would and plays an input script (a file, or stdin).
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		// "sandbox" after the script starts the game as GameManager.startSandbox does: straight into the teaser.
		Scenes.startSandbox = args.Length > 1 && args[1] == "sandbox";
		TextReader script = args.Length > 0 && args[0] != "-" ? new StreamReader(args[0]) : Console.In;
		GameHost.Boot();
		GameHost.Run(script);
		return 0;
	}
}
