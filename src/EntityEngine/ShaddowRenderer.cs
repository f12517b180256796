/*
 * Draws a fixed 16 by 16 block of four 8-pixel tiles below an entity, offset 4 left and 16 down
 * from its top-left, using the same blink pattern as SmallSpriteRenderer.
 */
namespace EntityEngine
{
	public class ShaddowRenderer : Renderer
	{
		/// <summary>
		/// This counter is separate from the sprite renderer's, so the two blink in step only if
		/// both start together.
		/// </summary>
		private int count=0;
		public ShaddowRenderer ()
		{
		}
		public void draw (Entity e, World w)
		{
			if (e.flash && ++count > 2)
			{
				if (count == 5)
					count = 0;
				return;
			}

			
			int x = (int)e.x - e.w / 2 - w.xoffset - 4;
			int y = (int)e.y - e.h / 2 - w.yoffset + 16;
			w.console.drawSprite (x, y, 4, 8, false,false);
			w.console.drawSprite (x +8, y, 5, 8, false,false);
			w.console.drawSprite (x, y + 8, 4, 9, false,false);
			w.console.drawSprite (x +8, y+ 8, 5, 9, false,false);
		}
	}
}
