/*
 * Draws an entity as a large animated sprite centred on its position, advancing its frame counter
 * and blinking it while it is invulnerable.
 */
namespace EntityEngine
{
	public class AnimatedSpriteRenderer : Renderer
	{
		public bool useRenderWidth = false;
		public int render_w = 0;
		public int render_h = 0;
		/// <summary>
		/// Counts calls to this renderer instance and is shared by every entity drawn with it.
		/// </summary>
		private int frame = 0;
		public AnimatedSpriteRenderer ()
		{
		}

		public void draw(Entity e, World wo)
		{
			frame++;
			// Skipping every second call makes an invulnerable entity blink.
			if(e.invunerable>0 && frame%2==0)return;

			int xsize;
			int ysize;

			if (useRenderWidth) {
				xsize = render_w;
				ysize = render_h;
			} else {
				xsize = e.w;
				ysize = e.h;
			}
			// e.x and e.y are the centre, so half the size is subtracted to get the top-left
			// corner.
			int x = (int)e.x - wo.xoffset - xsize/2;
			int y = (int)e.y - wo.yoffset - ysize/2;

			wo.console.drawSpriteBig (x, y, e.tilex + (e.frame/5), e.tiley, !e.faceLeft, e.yflip);

			e.frame++;
			// Each tile column holds for 5 calls; with frameMax 3, frames 0 to 14 give tile
			// offsets 0, 1 and 2.
			if (e.frame == e.frameMax * 5)
				e.frame = 0;
		}
	}
}
