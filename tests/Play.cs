using System;
using System.IO;
using Example;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Starts a fresh install and plays the player's commands, returning what was printed.</summary>
	public static class Play
	{
		public static string Start (string wwwRoot = null)
		{
			string folder = Path.Combine (Path.GetTempPath (), "game-tests");
			Directory.CreateDirectory (folder);
			Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.Combine (folder, "prefs.txt"));
			Environment.SetEnvironmentVariable ("WWW_ROOT", wwwRoot ?? Path.Combine (folder, "offline"));
			return Capture (Scenes.Start);
		}

		public static string Do (params string[] commands)
		{
			return Capture (() => {
				foreach (string command in commands) {
					Commands.Execute (command);
				}
			});
		}

		static string Capture (Action action)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter ();
			Console.SetOut (output);
			try {
				action ();
			} finally {
				Console.SetOut (console);
			}
			return output.ToString ();
		}
	}
}
