/*
 * Stands in for the PSM SDK's Sce.PlayStation.Core: the vector, matrix and colour values that the
 * game hands to the stand-in renderer.
 */
namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X, Y;
		public Vector2 (float x, float y) { X = x; Y = y; }
	}

	public struct Vector2i
	{
		public int X, Y;
		public Vector2i (int x, int y) { X = x; Y = y; }
	}

	public struct Vector4
	{
		public float X, Y, Z, W;
		public Vector4 (float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
	}

	public struct Matrix4
	{
		public Vector4 ColumnX, ColumnY, ColumnZ, ColumnW;
		public static readonly Matrix4 Identity = new Matrix4 {
			ColumnX = new Vector4 (1, 0, 0, 0), ColumnY = new Vector4 (0, 1, 0, 0),
			ColumnZ = new Vector4 (0, 0, 1, 0), ColumnW = new Vector4 (0, 0, 0, 1)
		};
	}

	public static class Colors
	{
		public static Vector4 Black = new Vector4 (0, 0, 0, 1);
		public static Vector4 White = new Vector4 (1, 1, 1, 1);
	}
}
