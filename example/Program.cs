using System;
using UnityEngine;

// The start: does Unity's part. Builds the two scenes, loads the save menu, then runs typed commands.
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register(args.Length > 0 ? args[0] : "SaveMenu1", args.Length > 1 ? args[1] : "MyPauseMenu");
		var session = new Session();
		Console.Write(session.Run("load savemenu") + session.Run("wait"));
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			Console.Write(session.Run(line));
		}
	}
}
