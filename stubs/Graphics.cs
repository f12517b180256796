/*
 * Stands in for the PSM SDK's Sce.PlayStation.Core.Graphics. It draws nothing: textures, frame
 * buffers and shader uniforms only hold what they are given, and the screen is the device's
 * 960 x 544. Like the device, a texture or shader file that does not exist throws.
 */
using System.Collections.Generic;
using System.IO;

namespace Sce.PlayStation.Core.Graphics
{
	public enum PixelFormat { Rgba }
	public enum PixelBufferOption { Renderable }
	public enum TextureFilterMode { Disabled }

	static class Files
	{
		internal static string Existing (string file)
		{
			if (!File.Exists (file))
				throw new FileNotFoundException ("Not found: " + file, file);
			return file;
		}
	}

	public class Texture2D
	{
		public readonly string File;
		public readonly int Width, Height;
		public TextureFilterMode Filter;
		/// <summary>
		/// Width and Height stay 0 for a texture loaded from a file in this stub; the SDK gives the
		/// image's size.
		/// </summary>
		public Texture2D (string file, bool mipmap) { File = Files.Existing (file); }
		public Texture2D (int width, int height, bool mipmap, PixelFormat format, PixelBufferOption option)
		{
			Width = width;
			Height = height;
		}
		public void SetFilter (TextureFilterMode mode) { Filter = mode; }
	}

	public class FrameBuffer
	{
		public Texture2D ColorTarget, DepthTarget;
		public void SetColorTarget (Texture2D target) { ColorTarget = target; }
		public void SetDepthTarget (Texture2D target) { DepthTarget = target; }
	}

	public class ShaderProgram : System.IDisposable
	{
		public readonly Dictionary<int, string> Uniforms = new Dictionary<int, string> ();
		public readonly Dictionary<int, string> Attributes = new Dictionary<int, string> ();
		public readonly Dictionary<int, object> Values = new Dictionary<int, object> ();
		public ShaderProgram (string file) { Files.Existing (file); }
		public void SetUniformBinding (int index, string name) { Uniforms [index] = name; }
		public void SetAttributeBinding (int index, string name) { Attributes [index] = name; }
		public void SetUniformValue (int index, ref Matrix4 value) { Values [index] = value; }
		public void SetUniformValue (int index, ref Vector4 value) { Values [index] = value; }
		public void SetUniformValue (int index, float value) { Values [index] = value; }
		public void Dispose () { Values.Clear (); }
	}

	public struct Viewport
	{
		public int Width, Height;
	}

	public class GraphicsContext
	{
		public readonly FrameBuffer Screen = new FrameBuffer ();
		public FrameBuffer Target;
		public Vector4 ClearColor;
		public GraphicsContext () { Target = Screen; }
		public void SetClearColor (Vector4 color) { ClearColor = color; }
		/// <summary>
		/// A fixed 960 x 544 in this stub; the SDK returns the viewport currently set.
		/// </summary>
		public Viewport GetViewport () { return new Viewport { Width = 960, Height = 544 }; }
		public void SetFrameBuffer (FrameBuffer buffer) { Target = buffer; }
		public void SwapBuffers () { }
	}
}
