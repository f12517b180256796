/*
 * Stands in for the PSM SDK's Sce.PlayStation.Core.Audio. It plays nothing: each time a sound or
 * the music starts, one line naming its file goes to standard output. A file that does not exist
 * throws, as on the device.
 */
using System;
using Sce.PlayStation.Core.Graphics;

namespace Sce.PlayStation.Core.Audio
{
	public class Sound
	{
		readonly string file;
		public Sound (string file) { this.file = Files.Existing (file); }
		public SoundPlayer CreatePlayer () { return new SoundPlayer (file); }
	}

	public class SoundPlayer
	{
		readonly string file;
		internal SoundPlayer (string file) { this.file = file; }
		public void Play () { Console.WriteLine ("sound " + file); }
	}

	public class Bgm : IDisposable
	{
		readonly string file;
		public Bgm (string file) { this.file = Files.Existing (file); }
		public BgmPlayer CreatePlayer () { return new BgmPlayer (file); }
		public void Dispose () { }
	}

	public class BgmPlayer : IDisposable
	{
		readonly string file;
		public bool Loop;
		internal BgmPlayer (string file) { this.file = file; }
		public void Play () { Console.WriteLine ("music " + file); }
		public void Dispose () { }
	}
}
