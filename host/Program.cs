using System;
using System.IO;
using UnityEngine;

/// <summary>`dotnet run --project host [Scene] [commands-file]`: starts at MainMenu (or the named scene)
/// and reads one command a line from standard input (or the file).</summary>
public static class Program
{
	public static int Main(string[] args)
	{
		var host = new Host(Console.Out);
		host.Start(args.Length > 0 ? args[0] : "MainMenu");
		TextReader input = args.Length > 1 ? new StreamReader(args[1]) : Console.In;
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
			host.Execute(line);
		return 0;
	}
}
