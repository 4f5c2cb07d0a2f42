using System;
using UnityEngine;

// Console host: builds the scenes and runs the game from commands read on standard input, one a line.
public static class Program
{
	public static void Main(string[] args)
	{
		Host.Setup();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Host.Execute(line);
		}
	}
}
