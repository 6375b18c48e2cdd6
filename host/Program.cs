using System;
using System.IO;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Starts the game: builds the scene, runs frames, prints the screen after each command read from standard
	/// input, and saves PlayerPrefs on quit. Setting: SURVIVAL_PREFS, the PlayerPrefs file (default save/PlayerPrefs.json
	/// beside data/). Commands: click PATH, set PATH VALUE, key KEY, wait SECONDS, quit.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = SceneBuilder.FindDataDir();
			PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("SURVIVAL_PREFS") ?? Path.Combine(data, "..", "save", "PlayerPrefs.json");
			PlayerPrefs.Reload();
			SceneBuilder.Build(data);
			Shell.Settle();
			Print();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Console.WriteLine("$ " + line);
				try
				{
					if (!Shell.Run(line)) { return 0; }
				}
				catch (ArgumentException e)
				{
					Console.WriteLine("? " + e.Message);
					continue;
				}
				Print();
			}
			PlayerPrefs.Save();
			return 0;
		}

		static void Print()
		{
			Console.Write(Shell.Screen());
			Console.Write(Shell.NewLog());
			Console.WriteLine("----");
		}
	}
}
