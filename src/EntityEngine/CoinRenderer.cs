/*
 * Draws a large sprite whose tile row steps down and back up, making a spinning animation.
 */
namespace EntityEngine
{
	public class CoinRenderer : Renderer
	{
		/// <summary>
		/// Runs from 0 to 7 and is shared by every entity using this instance.
		/// </summary>
		int coin = 0;
		public CoinRenderer()
		{
		}
		
		public void draw(Entity e, World wo)
		{
			int x = (int)e.x - wo.xoffset - e.w/2;
			int y = (int)e.y - wo.yoffset- e.h/2;

			coin ++;
			if (coin >= 8)
				coin = 0;

			// Counts 0 to 7 map to rows 0, 1, 2, 3, 4, 3, 2, 1.
			int yoffset = coin >= 4 ? ((coin - 8) * -1) :  coin;

			wo.console.drawSpriteBig (x, y, e.tilex, e.tiley + yoffset, !e.faceLeft, e.yflip);
		}
	}
}
