// The example host: starts the game at its first scene, then plays the commands read from
// standard input (see README.md) until their end or `quit`.
using System;

namespace Example
{
	public static class Program
	{
		public static void Main ()
		{
			Scenes.Start ();
			string line;
			while ((line = Console.ReadLine ()) != null) {
				if (line.Trim ().Length > 0 && !Commands.Execute (line)) {
					break;
				}
			}
		}
	}
}
