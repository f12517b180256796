/*
 * Draws an entity as a small sprite with its top-left corner taken from the centre, cycling its
 * animation and blinking it while flash is set.
 */
namespace EntityEngine
{
	public class SmallSpriteRenderer : Renderer
	{
		private int count=0;
		public SmallSpriteRenderer ()
		{
		}
		public void draw(Entity e, World w)
		{
			// While flashing, count 1 and 2 draw and 3 to 5 are skipped, then it resets, giving
			// two frames on and three off.
			if (e.flash && ++count>2) {
				if (count == 5)
					count = 0;
				return;
			}

			int x = (int)e.x - e.w / 2 - w.xoffset;
			int y = (int)e.y - e.h / 2 - w.yoffset;
			e.frame++;
			// Each tile holds for 10 calls and offsets run from 0 to frameMax inclusive.
			if (e.frame / 10 > e.frameMax)
				e.frame = 0;
			w.console.drawSprite (x, y, e.tilex + e.frame / 10, e.tiley, e.faceLeft,e.yflip);
		}
	}
}
