/*
 * Moves an entity up and down by a sine of its own phase, so entities bob out of step with each
 * other as w.floater changes.
 */
using System;
using System.Collections.Generic;

namespace EntityEngine
{
	public class BobBehaviour : Behaviour
	{
		public BobBehaviour ()
		{
		}
		public void Perform (Entity e, World w, List<Behaviour> lbr, List<Entity> ler)
		{
			e.y+=(float)Math.Sin (e.foffset + w.floater);
		}
	}
}
