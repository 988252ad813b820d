// `dotnet run --project host`: starts the game at scene 0, then reads one command a line from
// standard input until it ends or `quit`. Saved data is kept in playerprefs.txt, or in the file
// that PLAYERPREFS names.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host host = new Host(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
		Console.WriteLine("scene 0; commands: " + Host.Commands);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Console.Write(host.Do(line));
		// As the built game does when it closes.
		PlayerPrefs.Save();
	}
}
