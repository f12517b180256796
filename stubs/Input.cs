/*
 * Stands in for the PSM SDK's gamepad (Sce.PlayStation.Core.Input), read from standard input on
 * a background thread: each line names the buttons held during one frame, separated by spaces,
 * in any case ("cross up"); an empty line is a frame with none held. SystemEvents.CheckEvents
 * moves on to the next waiting line, or to no button held when none is waiting.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Sce.PlayStation.Core.Input
{
	public static class GamePad
	{
		static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string> ();
		static string[] held = new string[0], before = new string[0];

		static GamePad ()
		{
			new Thread (() => {
				string line;
				while ((line = Console.ReadLine ()) != null)
					lines.Enqueue (line.ToLowerInvariant ());
			}) { IsBackground = true }.Start ();
		}

		internal static void NextFrame ()
		{
			string line;
			before = held;
			held = lines.TryDequeue (out line) ? line.Split (' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
		}

		public static bool Down (string button) { return Array.IndexOf (held, button) >= 0; }
		public static bool Press (string button) { return Down (button) && Array.IndexOf (before, button) < 0; }
	}
}

namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		public static void CheckEvents () { Input.GamePad.NextFrame (); }
	}
}
