/*
 * Moves an entity in a loop, with x on a sine and y on a cosine at half the rate, and can turn it
 * to face the way it moves.
 */
using System;
using System.Collections.Generic;

namespace EntityEngine
{
	public class DriftBehaviour: Behaviour
	{
		private static Random r = new Random ();
		private bool flip;
		public DriftBehaviour (bool flip)
		{
			this.flip = flip;
		}
		public void Perform (Entity e, World w, List<Behaviour> lbr, List<Entity> ler)
		{
			float xd = (float)Math.Sin (e.foffset + w.floater);
			e.x+=xd;
			e.y+=(float)Math.Cos (e.foffset + w.floater/2f);
			// Faces left only while the horizontal step is negative.
			if (flip)
				e.faceLeft = xd < 0;
		}
	}
}
