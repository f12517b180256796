/*
 * Draws one map layer at the entity's horizontal position, so a scrolling entity carries a block
 * of map tiles with it.
 */
using TiledMax;

namespace EntityEngine
{
	/// <summary>
	/// The layer and map are read again by OBSBehaviour for tile collision.
	/// </summary>
	public class OBSRenderer : Renderer
	{
		public int layer;
		public Map map;
		public OBSRenderer (Map map,int layer)
		{
			this.layer = layer;
			this.map = map;
		}
		public void draw(Entity e, World w)
		{
			map.rawdraw ((int)e.x, 0, layer, w.console, 0, 0, 40, 40);
		}
	}
}
