/*
 * Draws one fixed large tile centred on the entity, mirrored the same way as the animated
 * renderer.
 */
namespace EntityEngine
{
	public class LollyRenderer : Renderer
	{
		public void draw(Entity e, World wo)
		{
			int x = (int)e.x - wo.xoffset - e.w/2;
			int y = (int)e.y - wo.yoffset- e.h/2;
			wo.console.drawSpriteBig (x, y, e.tilex, e.tiley, !e.faceLeft, e.yflip);
		}
	}
}
