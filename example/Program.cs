/*
 * Feeds console lines to the host until it quits or input ends.
 */
using System;

public static class Program {

	public static void Main () {
		Host host = new Host (Console.Out);
		host.Start ();
		string line;
		while (!host.Quit && (line = Console.ReadLine ()) != null) {
			host.Run (line);
		}
	}
}
