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
			string prefs = Path.Combine (folder, "prefs.txt");
			File.Delete (prefs);
			Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", prefs);
			Environment.SetEnvironmentVariable ("WWW_ROOT", wwwRoot ?? Path.Combine (folder, "offline"));
			return Restart ();
		}

		/// <summary>Starts the program again on the prefs that the last start saved.</summary>
		public static string Restart ()
		{
			return Capture (Scenes.Start);
		}

		/// <summary>A folder for WWW_ROOT: the online config with this init, edited if asked, and every house-ad picture.</summary>
		public static string Online (string init, Func<string, string> edit = null)
		{
			string root = Path.Combine (Path.GetTempPath (), "game-tests", "online" + init);
			string pictures = Path.Combine (root, "promo.example", "allurl-mg");
			Directory.CreateDirectory (pictures);
			Directory.CreateDirectory (Path.Combine (root, "games.example", "mobilegames", "datagames"));
			string config = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "saved_xml.xml"));
			config = config.Replace ("init=\"0\"", "init=\"" + init + "\"");
			File.WriteAllText (Path.Combine (root, "games.example", "mobilegames", "datagames", "game.xml"), edit == null ? config : edit (config));
			foreach (string name in new[] { "game1BigAd", "game1mg", "game2mg", "game3mg", "game4mg", "game2feature", "game3exitpic" }) {
				File.WriteAllText (Path.Combine (pictures, name + ".jpg"), "jpg");
			}
			return root;
		}

		/// <summary>A fresh install played as a guest to the menu.</summary>
		public static string ToMenu (string wwwRoot = null, Action beforeFirstFrame = null)
		{
			string output = Start (wwwRoot);
			if (beforeFirstFrame != null) {
				beforeFirstFrame ();
			}
			return output + Do ("wait 4.1", "call SignInPage.OnGuest", "wait 1");
		}

		public static int Coins { get { return UnityEngine.PlayerPrefs.GetInt ("Coins"); } }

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
