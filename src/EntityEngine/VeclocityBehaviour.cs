/*
 * Moves an entity by its velocity each tick, can slow it towards zero, and queues it for removal
 * once it leaves the visible window.
 */
using System.Collections.Generic;

namespace EntityEngine
{
	public class VeclocityBehaviour : Behaviour
	{
		/// <summary>
		/// When true, the entity is removed once it is fully off screen.
		/// </summary>
		public bool osd = true;
		float slowDown = 0.5f;
		bool decay = true;
		public VeclocityBehaviour (bool decay)
		{
			this.decay = decay;
		}
		public void Perform (Entity e, World wo, List<Behaviour> lbr, List<Entity> ler)
		{
			e.x += e.xv;
			e.y += e.yv;

			// x slows by 1.0 a tick and y by 0.5, and is clamped at zero so it never changes sign.
			// An x velocity of 2.5 goes to 1.5, then 0.5, then 0.
			if (decay) {
				if (e.xv > 0) {
					e.xv -= slowDown * 2;
					if (e.xv < 0)
						e.xv = 0;
				} else if (e.xv < 0) {
					e.xv += slowDown * 2;
					if (e.xv > 0)
						e.xv = 0;
				}

				if (e.yv > 0) {
					e.yv -= slowDown;
					if (e.yv < 0)
						e.yv = 0;
				} else if (e.yv < 0) {
					e.yv += slowDown;
					if (e.yv > 0)
						e.yv = 0;
				}
			}

			int xsize = wo.console.width;
			int ysize = wo.console.height;
			int xoffset = wo.xoffset;
			int yoffset = wo.yoffset;
			
			// This test spans e.x to e.x+e.w against the camera window from the world offsets.
			if (osd && (e.x > (xoffset+xsize) || e.x + e.w < (xoffset) || e.y > (yoffset+ysize) || (e.y + e.h) < (yoffset))) {
				ler.Add (e);
			}
		}
	}
}
