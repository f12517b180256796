/*
 * Shared game state that every behaviour and renderer reads and writes: camera offset, animation
 * phases, player position and contact state, scroll speed and score.
 */
using System;

namespace EntityEngine
{
	public class World
	{
		public int xoffset=0;
		public int yoffset=0;
		public float floater;
		public float wave;
		public GameBoyEngine.ConsoleCore console;
		public Random r = new Random();

		/// <summary>
		/// Player position, used by OBSBehaviour for tile and pickup checks.
		/// </summary>
		public int px,py;
		public bool onGround;
		public bool crash = false;

		/// <summary>
		/// Pixels the obstacles scroll left each tick; a slowing pickup lowers it.
		/// </summary>
		public int movementRate = 2;
		public int lastSavedScore = -1;
		public int slowDown = 0;
		public long score = 0;
	}
}
