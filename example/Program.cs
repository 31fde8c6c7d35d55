// The host's part: registers the levels, loads the one named on the command line and reads
// typed commands, one a line.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			if (line.Trim() == "quit") break;
			Host.Exec(line);
		}
	}
}
