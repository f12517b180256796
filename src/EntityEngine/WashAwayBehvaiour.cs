/*
 * Queues an entity for removal once it falls below a line that moves with w.wave.
 */
using System;
using System.Collections.Generic;

namespace EntityEngine
{
	public class WashAwayBehvaiour : Behaviour
	{
		public void Perform (Entity e, World w, List<Behaviour> lbr, List<Entity> ler)
		{
			// The line moves between 64 and 112, that is 88 plus or minus 24.
			if ((88 + (Math.Sin (w.wave) * 3 * 8)) < e.y) {
				ler.Add (e);
			}
		}
	}
}
