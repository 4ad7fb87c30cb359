// The player's commands (DESIGN.md, "The example host"): each is echoed as "> command", then
// passed to the live scene.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Commands
	{
		/// <summary>Plays one command; false once the run should end.</summary>
		public static bool Execute (string line)
		{
			Console.WriteLine ("> " + line);
			// Splitting into at most three words keeps everything after the second word as one
			// string, so "call Type.Method some text" hands "some text" whole to Call, and
			// repeated spaces are dropped rather than counted as empty words.
			string[] words = line.Trim ().Split (new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			// A one-word command gets an empty argument, so "wait" alone reaches float.Parse with
			// empty text, which throws a FormatException that the catch below prints.
			string arg = words.Length > 1 ? words [1] : string.Empty;
			try {
				switch (words [0]) {
				case "wait":
					EngineHost.Run (float.Parse (arg, CultureInfo.InvariantCulture));
					break;
				case "call":
					Call (arg, words.Length > 2 ? words [2] : null);
					break;
				case "click":
					Click (arg);
					break;
				case "set":
					// A "set" with no value has only two words, so words [2] throws
					// IndexOutOfRangeException, which is printed as an [error] line like any other
					// failure.
					Set (arg, words [2]);
					break;
				case "key":
					EngineHost.PressKey (arg);
					break;
				case "focus":
					// Only the exact word "on" gains focus; "off", any other word, or no word at
					// all all send a loss of focus.
					EngineHost.SendFocus (arg == "on");
					break;
				case "show":
					Show (arg);
					break;
				case "prefs":
					Prefs ();
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine ("[error] unknown command: " + line);
					break;
				}
			} catch (Exception e) {
				// Exceptions thrown inside a method started by Call arrive wrapped by
				// MethodInfo.Invoke, so the loop peels the wrappers to print the game's own
				// exception type and message.
				while (e is TargetInvocationException && e.InnerException != null) {
					e = e.InnerException;
				}
				Console.WriteLine ("[error] " + e.GetType ().Name + ": " + e.Message);
			}
			// Every command but "quit", whether it worked or printed an error, keeps the run going
			// until EngineHost reports that the game quit.
			return !EngineHost.Quitted;
		}

		/// <summary>
		/// Looks through active objects in EngineHost.Objects order and takes the first component
		/// whose short type name, without namespace, equals typeName; FirstOrDefault gives null
		/// when nothing matches, which turns into the exception below.
		/// </summary>
		static Component Live (string typeName)
		{
			Component found = EngineHost.Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<Component> ())
				.FirstOrDefault (c => c.GetType ().Name == typeName);
			if (!found) {
				throw new InvalidOperationException ("no live " + typeName);
			}
			return found;
		}

		static void Call (string target, string arg)
		{
			string[] parts = target.Split ('.');
			Component component = Live (parts [0]);
			// Takes the first public method with the name after the dot and no parameter, or
			// exactly one when an argument was given; a target without a dot makes parts [1]
			// throw, and no matching method makes First throw.
			MethodInfo method = component.GetType ().GetMethods ()
				.First (m => m.Name == parts [1] && m.GetParameters ().Length == (arg == null ? 0 : 1));
			// The argument text is converted to the one parameter's type with the invariant
			// culture, so for an int parameter "2" becomes 2 and a float reads "1.5" with a dot
			// whatever the machine's locale.
			object[] args = arg == null ? null : new[] { Convert.ChangeType (arg, method.GetParameters () [0].ParameterType, CultureInfo.InvariantCulture) };
			method.Invoke (component, args);
		}

		static void Set (string target, string value)
		{
			string[] parts = target.Split ('.');
			Component component = Live (parts [0]);
			// GetField finds only public fields, so a private or misspelled name gives null and
			// SetValue then throws, which Execute prints as an error.
			FieldInfo field = component.GetType ().GetField (parts [1]);
			field.SetValue (component, Convert.ChangeType (value, field.FieldType, CultureInfo.InvariantCulture));
		}

		static void Click (string name)
		{
			// Unlike Live and Show, which walk EngineHost.Objects, a button is found by name
			// through GameObject.Find.
			GameObject go = GameObject.Find (name);
			Button button = go ? go.GetComponent<Button> () : null;
			if (!button) {
				throw new InvalidOperationException ("no live button " + name);
			}
			// A button that is switched off only logs a line, so the command counts as played
			// rather than failed.
			if (button.interactable) {
				button.onClick.Invoke ();
			} else {
				Console.WriteLine ("[log] " + name + " is not interactable");
			}
		}

		static void Show (string name)
		{
			// An active object with the name wins; an inactive one is used only when no active one
			// exists, so hidden pages can still be shown.
			GameObject go = EngineHost.Objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy)
				?? EngineHost.Objects.FirstOrDefault (g => g.name == name);
			if (!go) {
				throw new InvalidOperationException ("no object " + name);
			}
			Console.WriteLine (name + ": active " + go.activeInHierarchy + ", position " + go.transform.localPosition + ", scale " + go.transform.localScale);
			// Under counts the root itself, so the object's own Text is printed along with the
			// Texts of children at any depth.
			foreach (GameObject child in EngineHost.Objects.Where (g => Under (g.transform, go.transform))) {
				Text text = child.GetComponent<Text> ();
				if (text) {
					Console.WriteLine ("  " + child.name + ": " + text.text);
				}
			}
		}

		static bool Under (Transform t, Transform root)
		{
			for (; t != null; t = t.parent) {
				if (t == root) {
					return true;
				}
			}
			return false;
		}

		static void Prefs ()
		{
			// The PLAYERPREFS_FILE environment variable overrides the default file beside the
			// program.
			string file = Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
			// Each line is split on tabs and only its second and third fields are printed; a line
			// with fewer than three fields throws IndexOutOfRangeException.
			foreach (string[] pref in File.ReadAllLines (file).Select (l => l.Split ('\t'))) {
				Console.WriteLine ("  " + pref [1] + " = " + pref [2]);
			}
		}
	}
}
