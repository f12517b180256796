/*
 * A drawing style that Entity.draw calls for each entity every time the entities are drawn.
 */
namespace EntityEngine
{
	public interface Renderer
	{
		void draw(Entity e,World w);
	}
}
