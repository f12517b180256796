/*
 * The entity engine's rules and the behaviours the game gives its pickups and footprints.
 */
using System.Collections.Generic;
using EntityEngine;
using Xunit;

namespace GameBoyEngine.Tests
{
	public class EntityTests
	{
		static World world ()
		{
			// The player starts on the ground, which pickups need before they are taken.
			World w = new World { console = new ConsoleCore (), onGround = true };
			w.console.loadSounds ();
			return w;
		}

		[Fact]
		public void aCoinScoresBySpeedAndALollyAlsoSlowsTheGame ()
		{
			World w = world ();
			w.movementRate = 3;
			w.px = 157;
			w.py = 40;
			// collectables is static and shared by every test, so it is emptied before adding.
			AppMain.collectables.Clear ();
			AppMain.addCoin (w, 40);
			Entity.updateAll (AppMain.collectables, w);
			Assert.Empty (AppMain.collectables);
			Assert.Equal (300, w.score);
			Assert.Equal (3, w.movementRate);

			AppMain.addLolly (w, 40);
			// While the player is off the ground the lolly stays in the list.
			w.onGround = false;
			Entity.updateAll (AppMain.collectables, w);
			Assert.Single (AppMain.collectables);

			w.onGround = true;
			w.px -= 3;
			Entity.updateAll (AppMain.collectables, w);
			Assert.Empty (AppMain.collectables);
			// The lolly adds another 300 (300 + 300 = 600), lowers movementRate from 3 to 2 and
			// sets slowDown to 100.
			Assert.Equal (600, w.score);
			Assert.Equal (2, w.movementRate);
			Assert.Equal (100, w.slowDown);
		}

		[Fact]
		public void footprintsTimeOutOrWashAway ()
		{
			World w = world ();
			Entity print = new Entity (8, 8);
			print.addBehaviour (new TimeOutBehaviour (15));
			List<Entity> prints = new List<Entity> { print };
			// A TimeOutBehaviour of 15 lets the entity live through 15 updates; the sixteenth
			// removes it.
			for (int i = 0; i < 15; i++)
				Entity.updateAll (prints, w);
			Assert.Single (prints);
			Entity.updateAll (prints, w);
			Assert.Empty (prints);

			// With wave 0 the sea's edge is at y 88.
			Entity wet = new Entity (8, 8) { y = 90 }, dry = new Entity (8, 8) { y = 80 };
			wet.addBehaviour (new WashAwayBehvaiour ());
			dry.addBehaviour (new WashAwayBehvaiour ());
			prints = new List<Entity> { wet, dry };
			Entity.updateAll (prints, w);
			Assert.Equal (new List<Entity> { dry }, prints);
		}

		[Fact]
		public void updateAllRemovesAnEntityQueuedTwiceOnce ()
		{
			Entity gone = new Entity (8, 8), kept = new Entity (8, 8);
			gone.addBehaviour (new TimeOutBehaviour (0));
			gone.addBehaviour (new TimeOutBehaviour (0));
			List<Entity> all = new List<Entity> { kept, gone, kept };
			// Both behaviours ask to remove gone in the same update, yet it must go just once, and
			// both references to kept stay in order.
			Entity.updateAll (all, world ());
			Assert.Equal (new List<Entity> { kept, kept }, all);
		}

		[Fact]
		public void instersectsCountsTouchingEdges ()
		{
			Entity a = new Entity (16, 16) { x = 10, y = 10 };
			// a covers 10 to 26 on each axis, so an entity starting at 26 touches its corner and
			// counts.
			Assert.True (a.instersects (new Entity (16, 16) { x = 26, y = 26 }));
			// Starting at 27 leaves a one-pixel gap on x; at y -7 the other ends at 9, one short
			// of 10.
			Assert.False (a.instersects (new Entity (16, 16) { x = 27, y = 10 }));
			Assert.False (a.instersects (new Entity (16, 16) { x = 10, y = -7 }));
		}

		[Fact]
		public void veclocityBehaviourSlowsToZeroAndRemovesOffScreen ()
		{
			World w = world ();
			Entity e = new Entity (8, 8) { x = 100, y = 50, xv = 2.5f, yv = -1f };
			e.addBehaviour (new VeclocityBehaviour (true));
			List<Entity> all = new List<Entity> { e };
			for (int i = 0; i < 4; i++)
				Entity.updateAll (all, w);
			// After four updates x has moved 4.5 and y 1.5, and both velocities have come to 0.
			Assert.Equal (104.5f, e.x);
			Assert.Equal (48.5f, e.y);
			Assert.Equal (0f, e.xv);
			Assert.Equal (0f, e.yv);
			Assert.Single (all);

			// A velocity of 60 carries the entity off the screen in one update, so it is removed.
			e.xv = 60;
			Entity.updateAll (all, w);
			Assert.Empty (all);
		}
	}
}
