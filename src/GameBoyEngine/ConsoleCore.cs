/*
 * Builds each frame at the console resolution in an offscreen render texture, then draws that
 * texture as one square in the middle of the real screen through a custom shader with shake,
 * pixelate, window and a steadily rising animation value. A normal frame runs frameStart (starts
 * the stopwatch, makes new sprite lists and queues a full-size background tile), then drawSprite
 * or drawSpriteBig calls, then render, then frameEnd, which sleeps out the rest of the frame time.
 * The fade methods run that loop themselves and change only the shader settings between steps.
 * Background music and short sound effects are loaded and played through the platform audio
 * classes.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using System.Diagnostics;
using System.Threading;

namespace GameBoyEngine {
    public class ConsoleCore {
        /// <summary>
        /// The offscreen texture gets this size when the constructor runs. The sprite math reads
        /// these fields on every call, so changing them later moves sprites but does not resize the
        /// texture.
        /// </summary>
        public int width = 160;
        public int height = 144;

        /// <summary>
        /// These stay -1 until the constructor reads the viewport. drawFrame uses them to size and
        /// center the output square.
        /// </summary>
        private int screen_width = -1;
        private int screen_height = -1;

        /// <summary>
        /// This is the size of a small tile in target pixels. Big tiles use twice this size, so 16
        /// pixels.
        /// </summary>
        int tile_s = 8;
        /// <summary>
        /// loadSprites sets these counts. drawSprite uses them to turn a tile index into a column
        /// and row, and to flip the row.
        /// </summary>
        int tile_horiz_count;
        int tile_vert_count;

        /// <summary>
        /// These fields are static, so every instance shares them, and each new ConsoleCore
        /// replaces the frame buffer and render texture.
        /// </summary>
        static FrameBuffer frameBuffer = null;
        static Texture2D renderTexture = null;
        static TextureInfo tiles;
        static TextureInfo tilesBig;
        static TextureInfo renderTextureInfo;

        ConsoleShader console_shader;

        Scene scene;
        RawSpriteTileList spriteTileList;
        RawSpriteTileList spriteTileListBig;

        /// <summary>
        /// render adds 0.2 to this on every call and passes it to the shader's Floater uniform. It
        /// is never reset.
        /// </summary>
        private float floater = 0;

        public ConsoleCore() {
            // The Director must be initialized before any of the GL context calls below.
            Director.Initialize(500, 400);
            Director.Instance.GL.Context.SetClearColor(Colors.Black);

            screen_width = Director.Instance.GL.Context.GetViewport().Width;
            screen_height = Director.Instance.GL.Context.GetViewport().Height;

            scene = new Scene();
            scene.Camera.SetViewFromViewport();

            // render drives the Director itself, calling Update, Render, SwapBuffers and PostSwap
            // once per frame.
            Director.Instance.RunWithScene(scene, true);

            console_shader = new ConsoleShader();

            // The offscreen target is an RGBA texture of width by height with no depth buffer, so
            // sprites are layered only in the order they are drawn.
            frameBuffer = new FrameBuffer();
            renderTexture = new Texture2D(width, height, false, PixelFormat.Rgba, PixelBufferOption.Renderable);
            frameBuffer.SetColorTarget(renderTexture);
            frameBuffer.SetDepthTarget(null);
        }

        /// <summary>
        /// frameStart and the fade loops create this stopwatch, and frameEnd reads it, so one of
        /// them must run before frameEnd.
        /// </summary>
        Stopwatch sw;

        /// <summary>
        /// The same file is loaded twice. One copy is split into horizontal_count by vertical_count
        /// tiles, the other into half as many each way, so one big tile covers 2x2 small tiles. For
        /// example, a 16x16 grid gives an 8x8 big grid, and odd counts lose their last column or
        /// row to integer division. Filtering is turned off so pixels stay sharp.
        /// </summary>
        public void loadSprites(string file, int horizontal_count, int vertical_count) {
            tile_horiz_count = horizontal_count;
            tile_vert_count = vertical_count;
            tiles = new TextureInfo(new Texture2D(file, false), new Vector2i(horizontal_count,vertical_count));
            tiles.Texture.SetFilter(TextureFilterMode.Disabled);

            tilesBig = new TextureInfo(new Texture2D(file, false), new Vector2i(horizontal_count / 2, vertical_count / 2));
            tilesBig.Texture.SetFilter(TextureFilterMode.Disabled);
        }

        public void drawSprite(int x, int y, int sx, int sy, bool xflip, bool yflip) {

            // Callers use y downward from the top, and the scene uses y upward, so the quad is
            // flipped. With height 144 and y 0, the quad runs from 136 to 144. The tile row is
            // flipped the same way: with 16 rows, sy 0 picks tile row 15.
            RawSpriteTile rst = new RawSpriteTile(
                new TRS(new Bounds2(new Vector2(x, height - tile_s - y), new Vector2(x+tile_s, height - y))),
                new Vector2i(sx,tile_vert_count-1-sy), xflip, yflip);
             // spriteTileList is created in frameStart, so this must follow frameStart.
             spriteTileList.Sprites.Add(rst);
        }

        public void drawSprite(int x, int y, int n) {
            // Tiles are numbered row by row. With 16 columns, n 35 gives column 3 and row 2.
            drawSprite(x,y,n % tile_horiz_count, n / tile_horiz_count, false, false);
        }

        public void drawSprite(int x, int y, int sx, int sy) {
            drawSprite(x, y, sx, sy, false, false);
        }

        public void drawSpriteBig(int x, int y, int sx, int sy, bool xflip, bool yflip) {

            // The quad is 16 pixels square. With y 0 it spans 128 to 144, and the row is flipped
            // within the halved grid.
            RawSpriteTile rst = new RawSpriteTile(
                new TRS(new Bounds2(new Vector2(x, height - tile_s*2 - y), new Vector2(x + tile_s*2, height - y))),
                new Vector2i(sx, tile_vert_count/2 - 1 - sy), xflip, yflip);
            spriteTileListBig.Sprites.Add(rst);
        }

        public void drawSpriteBig(int x, int y, int sx, int sy) {
            drawSpriteBig(x, y, sx, sy, false, false);
        }

        private void drawFSSprite() {
            // This draws the tile that sx 0, sy 0 would select, stretched over the whole target.
            // It is added first, so every later sprite covers it.
            RawSpriteTile rst = new RawSpriteTile(
                new TRS(new Bounds2(new Vector2(0,0), new Vector2(width,height))),
                new Vector2i(0, tile_vert_count-1),
                false, false);
            spriteTileList.Sprites.Add(rst);
        }

        public void frameStart() {
            SystemEvents.CheckEvents();

            sw = new Stopwatch();
            sw.Start();

            // New lists each frame throw away the sprites from the previous frame.
            spriteTileList = new RawSpriteTileList(tiles);
            spriteTileListBig = new RawSpriteTileList(tilesBig);
            drawFSSprite();
        }

        public void fadeToBlack() {
            // The window shrinks from 1 toward 0 by 0.02 per step, which is about 50 frames of 33
            // ms. frameStart is not called, so the sprites already queued are redrawn on each
            // step.
            for (float i = 1.0f; i > 0; i -= 0.02f) {
                setWindow(0.5f, 0.5f, i);
                SystemEvents.CheckEvents();
                sw = new Stopwatch();
                sw.Start();
                render();
                frameEnd();
            }
        }
        public void crazyFadeToBlack() {
            // This takes about 34 steps, and the shake rises as 1-i while the window closes.
            for (float i = 1.0f; i > 0; i -= 0.03f) {
                setWindow(0.5f, 0.5f, i);
                setShake(1-i);
                SystemEvents.CheckEvents();
                sw = new Stopwatch();
                sw.Start();
                render();
                frameEnd();
            }
        }
        public void fadeFromBlack() {
            // Shake is reset first. Then the window grows by 0.06 per step, about 17 frames, and
            // it stays at its last value below 1 until setWindow or setWindowOff changes it.
            setShake(0);
            for (float i = 0.0f; i < 1; i += 0.06f) {
                setWindow(0.5f, 0.5f, i);
                SystemEvents.CheckEvents();
                sw = new Stopwatch();
                sw.Start();
                render();
                frameEnd();
            }
        }

        public void frameEnd() {
            frameEnd(33);
        }
        /// <summary>
        /// The frame lasts frame_ms. For example, 20 ms of work in a 33 ms frame sleeps 13 ms, and
        /// a frame that takes longer does not sleep at all.
        /// </summary>
        public void frameEnd(int frame_ms) {
            sw.Stop();
            long elapsedMS = sw.ElapsedMilliseconds;
            int waitTime = (int)(frame_ms-elapsedMS);
            if (waitTime > 0)
                Thread.Sleep(waitTime);
        }

        public void render() {
            floater += 0.2f;
            console_shader.SetFloater(floater);

            // The first pass draws only the two sprite lists into the offscreen frame buffer.
            scene.RemoveAllChildren(true);
            scene.AddChild(spriteTileList);
            scene.AddChild(spriteTileListBig);

            Director.Instance.GL.Context.SetFrameBuffer(frameBuffer);

            Director.Instance.Update();
            Director.Instance.Render();

            // Clearing the scene here means the second pass, drawn to the screen, contains only
            // the stretched frame sprite.
            scene.RemoveAllChildren(true);

            Director.Instance.GL.Context.SetFrameBuffer(Director.Instance.GL.Context.Screen);

            // A new TextureInfo wraps the render texture on every render call.
            renderTextureInfo = new TextureInfo(renderTexture);
            renderTextureInfo.Texture.SetFilter(TextureFilterMode.Disabled);

            drawFrame(scene, renderTextureInfo, console_shader);
            Director.Instance.Update();
            Director.Instance.Render();
            Director.Instance.GL.Context.SwapBuffers();
            Director.Instance.PostSwap();
        }

        private void drawFrame(Scene scene, TextureInfo tex, ConsoleShader sh) {
            SpriteUV s = new SpriteUV() { TextureInfo = tex };
            // The quad is a square of side screen_height with a negative height. Placed at y =
            // screen_height, it fills the full height and flips vertically. For a 500x400
            // viewport, the x offset is (500-400)/2 = 50.
            s.Quad = new TRS(new Bounds2(new Vector2(0, 0), new Vector2(screen_height, -screen_height)));
            s.Position = new Vector2((screen_width - screen_height) / 2, screen_height);
            if (sh != null)
                s.Shader = sh;

            scene.AddChild(s);
        }

        public void setPixelate(float f) {
            // The value is inverted: f 0 sends 1, the constructor default, and f 1 sends 0.
            console_shader.SetPixelate(1 - f);
        }

        public void setShake(float f) {
            console_shader.SetShake(f);
        }

        public void setWindow(float fx, float fy, float fs) {
            console_shader.SetWX(fx);
            console_shader.SetWY(fy);
            console_shader.SetWS(fs);
        }

        public void setWindowOff() {
            console_shader.SetWX(0.5f);
            console_shader.SetWY(0.5f);
            // ws 200 is far larger than the 0 to 1 range the fades use.
            console_shader.SetWS(200f);
        }

        Bgm music;
        BgmPlayer musicPlayer;
        public void playMusic() {
            // Any earlier track and its player are disposed together before the new ones replace
            // them. The new track loops.
            if (music != null) {
                music.Dispose();
                music = null;
                musicPlayer.Dispose();
                musicPlayer = null;
            }

            music = new Bgm("/Application/Resources/Music/music.mp3");
            musicPlayer = music.CreatePlayer();
            musicPlayer.Loop = true;
            musicPlayer.Play();
        }

        SoundPlayer sel;
        SoundPlayer ping;
        SoundPlayer jump;
        SoundPlayer fail;
        SoundPlayer umb;
        SoundPlayer speedup;
        SoundPlayer speeddown;

        public void pping() {
            ping.Play();
        }
        public void pjump() {
            jump.Play();
        }
        public void pfail() {
            fail.Play();
        }
        public void psel() {
            sel.Play();
        }
        public void pumb() {
            umb.Play();
        }
        public void pspd() {
            speedup.Play();
        }
        public void pdwn() {
            speeddown.Play();
        }

        /// <summary>
        /// The play methods above need these players to exist, so this must be called first. Only
        /// the players are kept, not the Sound objects.
        /// </summary>
        public void loadSounds() {
            sel = new Sound("/Application/Resources/Sounds/select.wav").CreatePlayer();
            ping = new Sound("/Application/Resources/Sounds/ping.wav").CreatePlayer();
            jump = new Sound("/Application/Resources/Sounds/jump.wav").CreatePlayer();
            fail = new Sound("/Application/Resources/Sounds/fail.wav").CreatePlayer();
            umb = new Sound("/Application/Resources/Sounds/umb.wav").CreatePlayer();
            speedup = new Sound("/Application/Resources/Sounds/speedup.wav").CreatePlayer();
            speeddown = new Sound("/Application/Resources/Sounds/speeddown.wav").CreatePlayer();
        }

        /// <summary>
        /// Uniforms are bound to slots 0 to 8, and each setter writes to a fixed slot, so the order
        /// of the bindings and the setters must match.
        /// </summary>
        public class ConsoleShader : SpriteRenderer.ISpriteShader, IDisposable {
            public ShaderProgram m_shader_program;

            #region IDisposable Support
            public void Dispose() {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            protected virtual void Dispose(Boolean disposing) {
                if (disposing) {
                    Common.DisposeAndNullify(ref m_shader_program);
                }
            }
            #endregion

            #region ISpriteShader Implementation
            /// <summary>
            /// The defaults are an identity MVP, white color, pixelate 1, a vertically flipped UV
            /// transform, and a window centered at 0.5 with size 0.5.
            /// </summary>
            public ConsoleShader() {
                m_shader_program = new ShaderProgram("/Application/shaders/sprite.cgx");
                m_shader_program.SetUniformBinding(0, "MVP");
                m_shader_program.SetUniformBinding(1, "Color");
                m_shader_program.SetUniformBinding(2, "UVTransform");
                m_shader_program.SetUniformBinding(3, "Shake");
                m_shader_program.SetUniformBinding(4, "Pixelate");
                m_shader_program.SetUniformBinding(5, "Floater");
                m_shader_program.SetUniformBinding(6, "wx");
                m_shader_program.SetUniformBinding(7, "wy");
                m_shader_program.SetUniformBinding(8, "ws");

                m_shader_program.SetAttributeBinding(0, "vin_data");

                var mat = Matrix4.Identity;

                SetMVP(ref mat);
                SetColor(ref Colors.White);
                SetPixelate(1f);
                SetUVTransform(ref Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.UV_TransformFlipV);
                SetWX(0.5f);
                SetWY(0.5f);
                SetWS(0.5f);
            }

            public ShaderProgram GetShaderProgram() {
                return m_shader_program;
            }

            public void SetMVP(ref Matrix4 value) {
                m_shader_program.SetUniformValue(0, ref value);
            }

            public void SetColor(ref Vector4 value) {
                m_shader_program.SetUniformValue(1, ref value);
            }


            public void SetUVTransform(ref Vector4 value) {
                m_shader_program.SetUniformValue(2, ref value);
            }

            public void SetShake(float value) {
                m_shader_program.SetUniformValue(3, value);
            }

            public void SetPixelate(float value) {
                m_shader_program.SetUniformValue(4, value);
            }

            public void SetFloater(float value) {
                m_shader_program.SetUniformValue(5, value);
            }

            public void SetWX(float value) {
                m_shader_program.SetUniformValue(6, value);
            }

            public void SetWY(float value) {
                m_shader_program.SetUniformValue(7, value);
            }

            public void SetWS(float value) {
                m_shader_program.SetUniformValue(8, value);
            }
            #endregion
        }
    }
}
