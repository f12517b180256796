/*
 * Stands in for the PSM SDK's Sce.PlayStation.HighLevel.GameEngine2D. It renders nothing: the
 * director, scenes and sprite lists only hold what they are given. Input2.GamePad0 reads the
 * stand-in gamepad of Sce.PlayStation.Core.Input.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public class GL
	{
		public readonly GraphicsContext Context = new GraphicsContext ();
	}

	public class Director
	{
		public static Director Instance { get; private set; }
		public readonly GL GL = new GL ();
		public Scene CurrentScene;

		/// <summary>
		/// Both buffer sizes are ignored in this stub, which only makes a new Instance;
		/// GameEngine2D sizes its sprite and vertex buffers from them.
		/// </summary>
		public static void Initialize (uint sprites, uint vertices) { Instance = new Director (); }
		public void RunWithScene (Scene scene, bool manual_loop) { CurrentScene = scene; }
		public void Update () { }
		/// <summary>
		/// Render draws nothing in this stub, unlike GameEngine2D, where it renders the current
		/// scene.
		/// </summary>
		public void Render () { }
		public void PostSwap () { }
	}

	public class Node
	{
	}

	public class Camera2D
	{
		public void SetViewFromViewport () { }
	}

	public class Scene : Node
	{
		public readonly Camera2D Camera = new Camera2D ();
		public readonly List<Node> Children = new List<Node> ();
		public void AddChild (Node child) { Children.Add (child); }
		/// <summary>
		/// The cleanup flag is ignored: children are only dropped from the list, while GameEngine2D
		/// also cleans each one up when it is true.
		/// </summary>
		public void RemoveAllChildren (bool cleanup) { Children.Clear (); }
	}

	public struct RawSpriteTile
	{
		public TRS Quad;
		public Vector2i TileIndex2D;
		public bool FlipU, FlipV;
		public RawSpriteTile (TRS quad, Vector2i tile, bool flipu, bool flipv)
		{
			Quad = quad;
			TileIndex2D = tile;
			FlipU = flipu;
			FlipV = flipv;
		}
	}

	public class RawSpriteTileList : Node
	{
		public readonly TextureInfo TextureInfo;
		public readonly List<RawSpriteTile> Sprites = new List<RawSpriteTile> ();
		public RawSpriteTileList (TextureInfo texture_info) { TextureInfo = texture_info; }
	}

	public static class SpriteRenderer
	{
		public interface ISpriteShader
		{
		}
	}

	public class SpriteUV : Node
	{
		public TextureInfo TextureInfo;
		public TRS Quad;
		public Vector2 Position;
		public SpriteRenderer.ISpriteShader Shader;
	}

	public static class Input2
	{
		public class Button
		{
			readonly string name;
			internal Button (string name) { this.name = name; }
			public bool Down { get { return GamePad.Down (name); } }
			public bool Press { get { return GamePad.Press (name); } }
		}

		public class Pad
		{
			public readonly Button Start = new Button ("start"), Up = new Button ("up"), Down = new Button ("down"),
				Cross = new Button ("cross"), Square = new Button ("square"), R = new Button ("r"), Select = new Button ("select");
		}

		public static readonly Pad GamePad0 = new Pad ();
	}
}

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public struct Bounds2
	{
		public Vector2 Min, Max;
		public Bounds2 (Vector2 min, Vector2 max) { Min = min; Max = max; }
	}

	public struct TRS
	{
		public Bounds2 Bounds;
		public TRS (Bounds2 bounds) { Bounds = bounds; }
	}

	public class TextureInfo
	{
		public readonly Texture2D Texture;
		public readonly Vector2i NumTiles;
		public TextureInfo (Texture2D texture) : this (texture, new Vector2i (1, 1)) { }
		public TextureInfo (Texture2D texture, Vector2i num_tiles)
		{
			Texture = texture;
			NumTiles = num_tiles;
		}
	}

	public static class Common
	{
		public static void DisposeAndNullify<T> (ref T obj) where T : class, System.IDisposable
		{
			if (obj != null)
				obj.Dispose ();
			obj = null;
		}
	}

	public static class Math
	{
		public static Vector4 UV_TransformFlipV = new Vector4 (0, 1, 1, -1);
	}
}
