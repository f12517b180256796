/*
 * Gives each tile its own property table, created empty.
 */
namespace TiledMax
{
	public class Tile
	{
		Properties Properties = new Properties();
	}
}
