/*
 * Plain data holders for tile-map objects: each MapObject has bounds, a tile id and a property
 * table, and an ObjectGroup is an ordered list of them with the group's own bounds.
 */
namespace TiledMax
{
	public class MapObject
	{
		public string Name { get; set; }
		public string Type { get; set; }
		public int X { get; set; }
		public int Y { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public int Gid { get; set; }
		public Properties Properties { get; set; }

		public MapObject ()
		{
			// Created here so the table is never null and entries can be added straight away.
			Properties = new Properties ();
		}
	}

	public class ObjectGroup : System.Collections.ObjectModel.Collection<MapObject>
	{
		public string Name;
		public int X;
		public int Y;
		public int Width;
		public int Height;
	}
}
