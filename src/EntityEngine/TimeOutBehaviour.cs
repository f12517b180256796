/*
 * Queues an entity for removal after a set number of ticks.
 */
using System.Collections.Generic;

namespace EntityEngine
{
	public class TimeOutBehaviour : Behaviour
	{
		private int time;
		public TimeOutBehaviour (int time)
		{
			this.time = time;
		}
		public void Perform (Entity e, World w, List<Behaviour> lbr, List<Entity> ler)
		{
			// The test comes before the decrement, so a time of 3 removes the entity on the fourth
			// call and a time of 0 on the first.
			if(time--==0){
				ler.Add(e);
			}
		}
	}
}
