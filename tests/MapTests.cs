/*
 * The game's maps, read from /Application/Resources (the launcher stubs/psm links /Application to
 * src/), the obstacles that test a crash against them, and a game played up to a crash.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using EntityEngine;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using TiledMax;
using Xunit;

namespace GameBoyEngine.Tests
{
	public class MapTests
	{
		static readonly Map plates = Map.Open ("/Application/Resources/plates.tmx");

		[Fact]
		public void getTileIdReadsEachLayerInFileOrderAndZeroOutside ()
		{
			// The last of the 49 layers is obstacle 17's collision layer, a block from column 13, row 2.
			Assert.Equal (1, plates.getTileId (13, 2, 48));
			Assert.Equal (0, plates.getTileId (12, 2, 48));
			Assert.Equal (0, plates.getTileId (-1, 2, 48));
			Assert.Equal (0, plates.getTileId (20, 2, 48));
			Assert.Equal (0, plates.getTileId (13, 18, 48));
			Assert.Equal (0, plates.getTileId (13, 2, 49));

			Map coins = Map.Open ("/Application/Resources/coins.tmx");
			Assert.Equal (2, coins.getTileId (0, 5, 0));
			Assert.Equal (34, coins.getTileId (27, 5, 0));
			Assert.Equal (0, coins.getTileId (1, 5, 0));
		}

		[Fact]
		public void rawdrawPutsEachTileOfALayerOnTheConsole ()
		{
			ConsoleCore console = new ConsoleCore ();
			console.loadSprites ("/Application/Resources/sprite_test.png", 32, 32);
			console.frameStart ();
			// Plate 15 holds gid 129 (sprite 128: column 0, row 4 of the sheet) in columns 8 and 9, rows 2 to 5.
			plates.rawdraw (4, 0, 15, console, 0, 0, 40, 40);

			RawSpriteTileList drawn = (RawSpriteTileList)typeof (ConsoleCore).GetField ("spriteTileList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (console);
			// The first sprite is the console's full-screen one; y counts up from the bottom.
			Assert.Equal (9, drawn.Sprites.Count);
			RawSpriteTile first = drawn.Sprites [1];
			Assert.Equal (4 + 8 * 8, first.Quad.Bounds.Min.X);
			Assert.Equal (144 - 8 - 2 * 8, first.Quad.Bounds.Min.Y);
			Assert.Equal (0, first.TileIndex2D.X);
			Assert.Equal (31 - 4, first.TileIndex2D.Y);
		}

		static bool crashes (int plate, float x, int py, bool onGround)
		{
			World w = new World { console = new ConsoleCore (), py = py, onGround = onGround };
			w.px = w.console.width / 3;
			AppMain.obs.Clear ();
			AppMain.addOBS (plates, w.console, plate);
			AppMain.obs [0].x = x;
			Entity.updateAll (AppMain.obs, w);
			return w.crash;
		}

		[Fact]
		public void anObstacleCrashesOnlyAPlayerOnGroundOnItsMarkedCells ()
		{
			// Plate 15 marks columns 8 and 9, rows 2 to 5; at x -5 it scrolls to -7, putting the
			// player (x 53) over column (53 + 8 + 7) / 8 = 8.
			Assert.True (crashes (15, -5, 24, true));
			Assert.False (crashes (15, -5, 24, false));
			Assert.False (crashes (15, -5, 56, true));
			// The starting plate has no collision layer: 14 + 17 is obstacle 17's art.
			Assert.False (crashes (14, -45, 24, true));
		}

		[Fact]
		public void readDoubleTakesADecimalPointUnderACommaLocale ()
		{
			XmlDocument doc = new XmlDocument ();
			doc.LoadXml ("<layer opacity=\"0.5\"/>");
			CultureInfo before = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo ("de-DE");
			try {
				Assert.Equal (0.5, doc.DocumentElement.ReadDouble ("opacity"));
			} finally {
				CultureInfo.CurrentCulture = before;
			}
		}

		[Fact]
		public void aCrashLeavesNoPickupForTheNextGame ()
		{
			// Start presses through the boot, splash and menu into a game, then no button: the
			// player stands still until an obstacle crashes it, and the score table stays up.
			ConcurrentQueue<string> lines = (ConcurrentQueue<string>)typeof (GamePad).GetField ("lines", BindingFlags.NonPublic | BindingFlags.Static).GetValue (null);
			for (int i = 0; i < 100; i++) {
				lines.Enqueue ("start");
				lines.Enqueue ("");
			}
			StringWriter output = new StringWriter ();
			Console.SetOut (TextWriter.Synchronized (output));
			AppMain.collectables.Clear ();
			AppMain.collectables.Add (new Entity (16, 16));
			new Thread (() => AppMain.Main (new string[0])) { IsBackground = true }.Start ();

			Assert.True (SpinWait.SpinUntil (() => output.ToString ().Contains ("fail.wav"), 120000));
			// Let the crash's fade end and the score be saved.
			Thread.Sleep (3000);
			Assert.Empty (AppMain.collectables);
		}
	}
}
