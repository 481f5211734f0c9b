// The start program: boots scene 0 (or the scene its argument names) and turns typed commands (one
// a line, from the keyboard or a piped file) into the player's input. See README for the commands.
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			GameHost host = new GameHost();
			host.Boot(args.Length > 0 ? int.Parse(args[0]) : GlobalDefine.UI_Scene);
			string line;
			while (!host.Ended && (line = Console.ReadLine()) != null)
			{
				string output = host.Do(line);
				if (output.Length > 0) Console.Write(output);
			}
			host.Shutdown();
			return 0;
		}
	}
}
