/*
 * A Tiled .tmx map: its size, tile size and tile layers in file order, each layer's CSV data
 * holding tile gids (0 is no tile). Layers are read by index and drawn onto the console, whose
 * sprite sheet is the map's one tileset with firstgid 1.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace TiledMax
{
	public class Map
	{
		private int width, height, tilewidth, tileheight;
		private List<Layer> layers = new List<Layer> ();

		public static Map Open (string file)
		{
			XmlDocument doc = new XmlDocument ();
			doc.Load (file);
			XmlNode root = doc.DocumentElement;

			Map m = new Map ();
			m.width = root.ReadInt ("width");
			m.height = root.ReadInt ("height");
			m.tilewidth = root.ReadInt ("tilewidth");
			m.tileheight = root.ReadInt ("tileheight");

			foreach (XmlNode node in root.SelectNodes ("layer")) {
				Layer l = new Layer (node.ReadInt ("width", m.width), node.ReadInt ("height", m.height));
				l.Name = node.ReadTag ("name");
				l.Opacity = node.ReadDouble ("opacity");
				l.Visible = node.ReadInt ("visible", 1) != 0;

				// Gids run row by row; an empty data element leaves the layer all 0.
				XmlNode data = node.SelectSingleNode ("data");
				string[] gids = data == null ? new string[0] : data.InnerText.Split (new char[] { ',', ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < gids.Length; i++)
					l.Data [i / l.Width, i % l.Width] = int.Parse (gids [i]);
				m.layers.Add (l);
			}
			return m;
		}

		/// <summary>
		/// The gid at column x, row y of a layer; 0 outside the map or past the last layer.
		/// </summary>
		public int getTileId (int x, int y, int layer)
		{
			if (layer < 0 || layer >= layers.Count)
				return 0;
			Layer l = layers [layer];
			if (x < 0 || y < 0 || x >= l.Width || y >= l.Height)
				return 0;
			return l.Data [y, x];
		}

		/// <summary>
		/// Draws w by h tiles of a layer from tile (sx, sy), cut to the layer's size, with the
		/// top-left corner at pixel (x, y).
		/// </summary>
		public void rawdraw (int x, int y, int layer, GameBoyEngine.ConsoleCore console, int sx, int sy, int w, int h)
		{
			Layer l = layers [layer];
			for (int row = sy; row < sy + h && row < l.Height; row++) {
				for (int column = sx; column < sx + w && column < l.Width; column++) {
					int gid = l.Data [row, column];
					if (gid != 0)
						console.drawSprite (x + (column - sx) * tilewidth, y + (row - sy) * tileheight, gid - 1);
				}
			}
		}
	}
}
