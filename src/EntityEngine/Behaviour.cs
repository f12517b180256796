/*
 * A movement or game rule that Entity.behave calls once per tick; it queues removals in the lists
 * it is given.
 */
using System.Collections.Generic;

namespace EntityEngine
{
	public interface Behaviour
	{
		void Perform(Entity e,World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity);
	}
}
