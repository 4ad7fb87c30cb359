// Stand-in for Unity's PlayerPrefs: kept in the file that PLAYERPREFS_FILE names, else in
// PlayerPrefs.txt beside the running program, one "kind<TAB>key<TAB>value" line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath {
			get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object> ();
					if (File.Exists (FilePath)) {
						foreach (string[] line in File.ReadAllLines (FilePath).Select (l => l.Split ('\t')).Where (l => l.Length == 3)) {
							values [line [1]] = line [0] == "int" ? (object)int.Parse (line [2]) : line [2];
						}
					}
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			object value;
			return Values.TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}

		public static string GetString (string key)
		{
			object value;
			return Values.TryGetValue (key, out value) && value is string ? (string)value : string.Empty;
		}

		public static void SetInt (string key, int value)
		{
			// Each set rewrites the whole file at once; Unity keeps changes in memory and writes
			// them on PlayerPrefs.Save or when the application quits.
			Values [key] = value;
			Save ();
		}

		public static void SetString (string key, string value)
		{
			Values [key] = value;
			Save ();
		}

		static void Save ()
		{
			File.WriteAllLines (FilePath, Values.OrderBy (p => p.Key).Select (p => (p.Value is int ? "int" : "string") + "\t" + p.Key + "\t" + p.Value));
		}
	}
}
