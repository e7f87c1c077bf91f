// The host's part: builds the scene named on the command line (Intro by default), then reads input
// lines from standard input until it ends. See Host for the lines.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Boot(args.Length > 0 ? args[0] : "Intro");
		string line;
		while ((line = Console.ReadLine()) != null) Host.Run(line);
	}
}
