/*
 * Runs a 160×144 pixel game display on GameEngine2D, along with its music and sound effects.
 * Callers queue tile sprites between frameStart and render, and may call flush to start a new
 * layer. render draws the queued sprites into an offscreen texture, then draws that texture to the
 * screen, scaled and framed according to a mode the Select button cycles through. A custom shader
 * applies shake, pixelate, a moving time value and a centred window to the framed image. The fade
 * methods loop over render themselves, and frameEnd sleeps out the rest of each frame's time.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using SConsole = System.Console;

namespace GameBoyEngine
{
	/// <summary>
	/// Requires loadSprites before frameStart, loadMusic before any music call and loadSounds
	/// before any sound call, because those methods create the objects the later calls use.
	/// </summary>
	public class ConsoleCore
	{
		/// <summary>
		/// Grid size of the sprite sheet, kept from loadSprites so that tile indices and row
		/// inversion can be worked out later.
		/// </summary>
		private int tile_horiz_count;
		private int tile_vert_count;

		/// <summary>
		/// These are static, so constructing a second ConsoleCore replaces the offscreen target and
		/// tile sheets for every instance.
		/// </summary>
		private static FrameBuffer frameBuffer;
		private static Texture2D renderTexture;
		private static Sce.PlayStation.HighLevel.GameEngine2D.Base.TextureInfo tiles;
		private static Sce.PlayStation.HighLevel.GameEngine2D.Base.TextureInfo tilesBig;
		private static Sce.PlayStation.HighLevel.GameEngine2D.Base.TextureInfo renderTextureInfo;
		private ConsoleShader console_shader;
		private Scene scene;

		/// <summary>
		/// Sprites queued for the current layer: 8-pixel tiles in one list and 16-pixel tiles in
		/// the other.
		/// </summary>
		private RawSpriteTileList spriteTileList;
		private RawSpriteTileList spriteTileListBig;

		/// <summary>
		/// Size of the offscreen target and of the coordinate space sprites are placed in. The
		/// constructor sizes renderTexture from these values, so changing them later does not
		/// resize it.
		/// </summary>
		public int width = 160;
		public int height = 144;

		/// <summary>
		/// Stays -1 until the constructor reads the viewport.
		/// </summary>
		private int screen_width = -1;
		private int screen_height = -1;

		// MUSIC
		Sce.PlayStation.Core.Audio.Bgm intro;
		Sce.PlayStation.Core.Audio.Bgm takeoff;
		Sce.PlayStation.Core.Audio.Bgm station;
		Sce.PlayStation.Core.Audio.Bgm title;
		Sce.PlayStation.Core.Audio.Bgm[] shooter;

		Sce.PlayStation.Core.Audio.BgmPlayer musicPlayer;

		// SOUNDS
		public Sce.PlayStation.Core.Audio.SoundPlayer sel;
		public Sce.PlayStation.Core.Audio.SoundPlayer ping;
		public Sce.PlayStation.Core.Audio.SoundPlayer jump;
		public Sce.PlayStation.Core.Audio.SoundPlayer fail;
		public Sce.PlayStation.Core.Audio.SoundPlayer umb;
		public Sce.PlayStation.Core.Audio.SoundPlayer speedup;
		public Sce.PlayStation.Core.Audio.SoundPlayer speeddown;
		public Sce.PlayStation.Core.Audio.SoundPlayer collect;
		public Sce.PlayStation.Core.Audio.SoundPlayer explosion;
		public Sce.PlayStation.Core.Audio.SoundPlayer menu_in;
		public Sce.PlayStation.Core.Audio.SoundPlayer menu_out;
		public Sce.PlayStation.Core.Audio.SoundPlayer shoot;
		public Sce.PlayStation.Core.Audio.SoundPlayer shoot2;
		public Sce.PlayStation.Core.Audio.SoundPlayer missile;
		public Sce.PlayStation.Core.Audio.SoundPlayer hurt;
		public Sce.PlayStation.Core.Audio.SoundPlayer move;
		public Sce.PlayStation.Core.Audio.SoundPlayer success;


		Sce.PlayStation.HighLevel.GameEngine2D.Base.TextureInfo backPlate;
		Sce.PlayStation.HighLevel.GameEngine2D.Base.TextureInfo art;

		// control the frame rate
		Stopwatch sw;

		// variables
		public int tile_s = 8;
		/// <summary>
		/// Advanced by 0.2 on each render and sent to the shader as its Floater uniform.
		/// </summary>
		float floater = 0.0f;

		/// <summary>
		/// Index into the SCREEN_MODE constants below. drawFrame steps it on each Select press and
		/// wraps it after 5.
		/// </summary>
		int screenMode = 0;
		float mvol = 1.0f;

		const int SCREEN_MODE_WINDOW_PERFECT_GB = 0;
		const int SCREEN_MODE_WINDOW_PERFECT_BLACK = 1;
        const int SCREEN_MODE_WINDOW_PERFECT_ART = 2;
		const int SCREEN_MODE_WINDOW_TALL_ART = 3;
		const int SCREEN_MODE_WINDOW_TALL = 4;
        const int SCREEN_MODE_FULL = 5;

		public ConsoleCore()
		{
			// The scene must run before the shader and framebuffer are created, and the viewport
			// size read here drives every scaling computation in drawFrame.
			Director.Initialize(1000,400);
			Director.Instance.GL.Context.SetClearColor(Colors.Grey90);
			screen_width = Director.Instance.GL.Context.GetViewport().Width;
			screen_height = Director.Instance.GL.Context.GetViewport().Height;

			scene = new Scene();
			scene.Camera.SetViewFromViewport();
			Director.Instance.RunWithScene(scene, true);

			console_shader = new ConsoleShader();

			// Offscreen target with no depth buffer. render draws each game frame into
			// renderTexture here before the texture is drawn to the screen.
			frameBuffer = new FrameBuffer();
			renderTexture = new Texture2D(width, height, false, PixelFormat.Rgba, PixelBufferOption.Renderable);
			frameBuffer.SetColorTarget(renderTexture, 0);
			frameBuffer.SetDepthTarget(null);

			backPlate = new TextureInfo("/Application/Resources/backplate.png");
			art = new TextureInfo("/Application/Resources/art/shuttle.png");
		}

		public void loadSprites(string file, int horizontal_count, int vertical_count)
		{
			tile_horiz_count = horizontal_count;
			tile_vert_count = vertical_count;
			// Nearest filtering keeps each pixel hard-edged when the 160×144 image is scaled up.
			tiles = new Sce.PlayStation.HighLevel.GameEngine2D.Base.TextureInfo(new Texture2D(file, false), new Vector2i(horizontal_count, vertical_count));
			tiles.Texture.SetFilter(TextureFilterMode.Nearest);

			// The same file is loaded a second time with half the grid count in each direction, so
			// every cell covers 2×2 small tiles, e.g. a 16×16 grid becomes 8×8 cells for
			// drawSpriteBig.
			tilesBig = new Sce.PlayStation.HighLevel.GameEngine2D.Base.TextureInfo(new Texture2D(file, false), new Vector2i(horizontal_count/2, vertical_count/2));
			tilesBig.Texture.SetFilter(TextureFilterMode.Nearest);
		}

		#region Rendering

		/// <summary>
		/// Takes x and y with y counting down from the top and converts them to the engine's upward
		/// y, e.g. y=0 gives a box from 136 to 144. The row is inverted as well: with 16 rows, sy 0
		/// picks grid row 15.
		/// </summary>
		public void drawSprite(int x, int y, int sx, int sy, bool xflip, bool yflip)
		{
			RawSpriteTile sprite = new RawSpriteTile(
                new TRS(
                new Bounds2(new Vector2(x, height - tile_s - y), new Vector2(x + tile_s, height - y))),
                new Vector2i(sx, tile_vert_count - 1 - sy), xflip,yflip);

			spriteTileList.Sprites.Add(sprite);
		}

		/// <summary>
		/// Converts a linear tile index into column and row, e.g. 16 columns and n=35 give column
		/// 3, row 2.
		/// </summary>
		public void drawSprite(int x, int y, int n)
		{
			drawSprite(x, y, n % tile_horiz_count, n / tile_horiz_count,false,false);
		}

		public void drawSprite(int x, int y, int sx, int sy)
		{
			drawSprite(x, y, sx, sy,false,false);
		}

		/// <summary>
		/// Same conversion as drawSprite, with a 16-pixel box and rows inverted within the
		/// half-count grid.
		/// </summary>
		public void drawSpriteBig(int x, int y, int sx, int sy, bool xflip, bool yflip)
		{
			RawSpriteTile sprite = new RawSpriteTile(
                new TRS(
                new Bounds2(new Vector2(x, height - (tile_s * 2) - y), new Vector2(x + (tile_s * 2), height - y))),
                new Vector2i(sx, (tile_vert_count / 2) - 1 - sy), xflip, yflip);

			spriteTileListBig.Sprites.Add(sprite);
		}

		public void drawSpriteBig(int x, int y, int sx, int sy)
		{
			drawSpriteBig(x, y, sx, sy, false,false);
		}

		/// <summary>
		/// Stretches one tile cell, column 0 and row tile_vert_count-4 of the grid, over the whole
		/// 160×144 area. frameStart queues it first, ahead of every other sprite in the list.
		/// </summary>
		private void drawFSSprite()
		{
            RawSpriteTile sprite = new RawSpriteTile(
                new TRS(
                new Bounds2(new Vector2(0, 0), new Vector2(width, height))),
                new Vector2i(0, tile_vert_count - 4), false, false);

			spriteTileList.Sprites.Add(sprite);
		}

		/// <summary>
		/// Steps the shader window from 1 down by 0.02, about 50 frames, re-rendering the sprite
		/// lists already queued without calling frameStart. Each step restarts sw because frameEnd
		/// depends on it.
		/// </summary>
		public void fadeToBlack()
		{
			float windowSize = 1.0f;
			while (windowSize > 0.0f)
			{
				setWindow(0.5f, 0.5f, windowSize);
				SystemEvents.CheckEvents();
				// initalize the frame timer
				sw = new Stopwatch();
				sw.Start();

				render();
				frameEnd();
				windowSize -= 0.02f;
			}
		}

		/// <summary>
		/// Closes the window faster, by 0.03 a step (about 34 frames), while shake rises from 0
		/// towards 1.
		/// </summary>
		public void crazyFadeToBlack()
		{
			float windowSize = 1.0f;
			while (windowSize > 0.0f)
			{
				setWindow(0.5f, 0.5f, windowSize);
				setShake(1 - windowSize);
				SystemEvents.CheckEvents();
				// initalize the frame timer
				sw = new Stopwatch();
				sw.Start();

				render();
				frameEnd();
				windowSize -= 0.03f;
			}
		}

		/// <summary>
		/// Clears shake, then opens the window from 0 by 0.06 a step. The last value applied is
		/// about 0.96, because the next step reaches 1.02 and ends the loop.
		/// </summary>
		public void fadeFromBlack()
		{
			setShake(0.0f);
			float windowSize = 0.0f;
			while (windowSize < 1.0f)
			{
				setWindow(0.5f, 0.5f, windowSize);
				SystemEvents.CheckEvents();
				// initalize the frame timer
				sw = new Stopwatch();
				sw.Start();

				render();
				frameEnd();
				windowSize += 0.06f;
			}
		}

		/// <summary>
		/// With 33 ms per frame the loop runs at about 30 frames per second.
		/// </summary>
		public void frameEnd()
		{
			frameEnd(33);
		}

		/// <summary>
		/// Adds the current lists to the scene as a layer ahead of later sprites, with the big list
		/// after the small one, then starts empty lists for the next layer.
		/// </summary>
		public void flush()
		{
			scene.AddChild(spriteTileList);
			scene.AddChild(spriteTileListBig);
			// temp sprite list
			spriteTileList = new RawSpriteTileList(tiles);
			spriteTileListBig = new RawSpriteTileList(tilesBig);
		}

		/// <summary>
		/// Drops everything queued since the last flush or frameStart without drawing it, including
		/// the full-screen tile that frameStart queued.
		/// </summary>
		public void clear()
		{
			// temp sprite list
			spriteTileList = new RawSpriteTileList(tiles);
			spriteTileListBig = new RawSpriteTileList(tilesBig);
		}

		public void frameStart()
		{
			// Removes the previous frame's layers, background and framed sprite from the scene
			// before new sprites are queued.
			scene.RemoveAllChildren(true);
			SystemEvents.CheckEvents();
			// initalize the frame timer
			sw = new Stopwatch();
			sw.Start();

			// temp sprite list
			spriteTileList = new RawSpriteTileList(tiles);
			spriteTileListBig = new RawSpriteTileList(tilesBig);
			drawFSSprite();
		}

		/// <summary>
		/// The argument is used as a duration in milliseconds: for 33 with 20 ms elapsed, the
		/// thread sleeps 13 ms. No sleep happens when the frame ran over.
		/// </summary>
		public void frameEnd(int target_fps)
		{
			// stop the timer
			sw.Stop();

			// how long did that all take?
			long elapsed = sw.ElapsedMilliseconds;

			// how long until we need to proceed
			int sleeptime = target_fps - (int)elapsed;

			// if we need to wait, then do so
			if (sleeptime > 0)
				System.Threading.Thread.Sleep(sleeptime);
		}

		/// <summary>
		/// Two passes. First the scene, holding the flushed layers and the current lists, is drawn
		/// into frameBuffer and then emptied. Then drawFrame puts the background and the scaled
		/// offscreen image into the scene, which is drawn to the screen. Those children remain in
		/// the scene until the next frameStart or render removes them.
		/// </summary>
		public void render()
		{
			floater += 0.2f;
			console_shader.SetFloater(floater);

			scene.AddChild(spriteTileList);
			scene.AddChild(spriteTileListBig);
			Director.Instance.GL.Context.SetFrameBuffer(frameBuffer);
			Director.Instance.Update();
			Director.Instance.Render();
			scene.RemoveAllChildren(true);

			Director.Instance.GL.Context.SetFrameBuffer(Director.Instance.GL.Context.Screen);
			// A new TextureInfo wraps renderTexture on each call. Nearest filtering keeps the
			// upscaled pixels sharp.
			renderTextureInfo = new TextureInfo(renderTexture);
			renderTextureInfo.Texture.SetFilter(TextureFilterMode.Nearest);

			drawFrame(scene, renderTextureInfo, console_shader);

			Director.Instance.Update();
			Director.Instance.Render();
			Director.Instance.GL.Context.SwapBuffers();
			Director.Instance.PostSwap();
		}

		/// <summary>
		/// Picks the screen placement of the offscreen image. Background sprites are added before
		/// the image sprite so that they sit behind it.
		/// </summary>
		private void drawFrame(Scene scene, TextureInfo tex, ConsoleShader sh)
		{
			SpriteUV sprite = new Sce.PlayStation.HighLevel.GameEngine2D.SpriteUV() {TextureInfo = tex};

			if (Sce.PlayStation.HighLevel.GameEngine2D.Base.Input2.GamePad0.Select.Press)
			{
				screenMode++;
				if (screenMode == 6)
					screenMode = 0;
			}

			switch(screenMode)
			{
			// Uses a whole-number scale. With a 960×544 viewport: 544/160 = 3, giving 480×432, dy
			// 56 and dx 240. The negative height mirrors the quad vertically, and Position h moves
			// it back to cover dy to dy+h.
			case SCREEN_MODE_WINDOW_PERFECT_GB: 
				{
					Director.Instance.GL.Context.SetClearColor(Colors.Grey90);
					background();
					int scale = screen_height / 160;
					int w = width * scale;
					int h = scale * height;
					int dy = (screen_height - h) / 2;
					int dx = (screen_width - w) / 2;

					sprite.Quad = new TRS(new Bounds2(new Vector2(dx, dy), new Vector2(w + dx, -h + dy)));
					sprite.Position = new Vector2(0, h);
					break;
				}
				case SCREEN_MODE_WINDOW_PERFECT_BLACK:
				 {
					// Only modes 0 and 1 set a clear colour, so modes 2 to 5 keep whichever colour
					// was set last.
					Director.Instance.GL.Context.SetClearColor(Colors.Black);
					int scale = screen_height / 160;
					int w = width * scale;
					int h = scale * height;
					int dy = (screen_height - h) / 2;
					int dx = (screen_width - w) / 2;

					sprite.Quad = new TRS(new Bounds2(new Vector2(dx, dy), new Vector2(w + dx, -h + dy)));
					sprite.Position = new Vector2(0, h);
					break;
				}
				 
				case SCREEN_MODE_WINDOW_PERFECT_ART:
				{
					artBackground(art);

					int scale = screen_height / 160;
					int w = width * scale;
					int h = scale * height;
					int dy = (screen_height - h) / 2;
					int dx = (screen_width - w) / 2;

					sprite.Quad = new TRS(new Bounds2(new Vector2(dx, dy), new Vector2(w + dx, -h + dy)));
					sprite.Position = new Vector2(0, h);
					break;			
				}
				case SCREEN_MODE_WINDOW_TALL_ART:
				{
					// Fractional scale that fills the height, e.g. 544/144 ≈ 3.78 gives a width of
					// about 604, centred at x ≈ 178.
					float scale = screen_height / 144f;
					artBackground(art);
					sprite.Quad = new TRS(new Bounds2(new Vector2(0, 0), new Vector2(width * scale, -screen_height)));
					sprite.Position = new Vector2((screen_width - (width * scale)) / 2, screen_height);
					break;
				}
				case SCREEN_MODE_WINDOW_TALL:
				{
					float scale = screen_height / 144f;
					sprite.Quad = new TRS(new Bounds2(new Vector2(0, 0), new Vector2(width * scale, -screen_height)));
					sprite.Position = new Vector2((screen_width - (width * scale)) / 2, screen_height);
					break;
				}
                case SCREEN_MODE_FULL:
				{
					// Stretches the image to the whole viewport whatever its aspect ratio.
					sprite.Quad = new TRS(new Bounds2(new Vector2(0, 0), new Vector2(screen_width, -screen_height)));
					sprite.Position = new Vector2(0, screen_height);
					break;
				}
			}

			// When sh is null the sprite keeps its default shader.
			if (sh != null) sprite.Shader = sh;
			scene.AddChild(sprite);
		}

		#endregion

		#region Shader Variables

		/// <summary>
		/// Each uniform name is bound to a fixed index, and every setter writes by that index, so
		/// the bindings and the setters must stay in step.
		/// </summary>
		public class ConsoleShader : SpriteRenderer.ISpriteShader, IDisposable
		{
			public ShaderProgram m_shader_program;

			public ConsoleShader()
			{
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

				// Starting values: identity transform, white, pixelate 1, flipped V and a window
				// centred at 0.5,0.5 with size 0.5.
				Matrix4 mvp = Matrix4.Identity;
				SetMVP(ref mvp);
				SetColor(ref Colors.White);
				SetPixelate(1.0f);
				SetUVTransform(ref Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.UV_TransformFlipV);
				SetWX(0.5f);
				SetWY(0.5f);
				SetWS(0.5f);
			}

			public void Dispose()
			{
				Dispose (true);
				GC.SuppressFinalize (this);
			}

			/// <summary>
			/// Nulls m_shader_program, so the setters must not be called after disposal.
			/// </summary>
			protected virtual void Dispose(bool disposing)
			{
				if (disposing) {
					Common.DisposeAndNullify (ref m_shader_program);
				}
			}

			public ShaderProgram GetShaderProgram()
			{
				return m_shader_program;
			}

			public void SetMVP(ref Matrix4 value)
			{
				m_shader_program.SetUniformValue(0, ref value);
			}

			public void SetColor(ref Vector4 value)
			{
				m_shader_program.SetUniformValue(1, ref value);
			}

			public void SetUVTransform(ref Vector4 value)
			{
				m_shader_program.SetUniformValue(2, ref value);
			}

			public void SetShake(float value)
			{
				m_shader_program.SetUniformValue(3, value);
			}

			public void SetPixelate(float value)
			{
				m_shader_program.SetUniformValue(4, value);
			}

			public void SetFloater(float value)
			{
				m_shader_program.SetUniformValue(5, value);
			}

			public void SetWX(float value)
			{
				m_shader_program.SetUniformValue(6, value);
			}

			public void SetWY(float value)
			{
				m_shader_program.SetUniformValue(7, value);
			}

			public void SetWS(float value)
			{
				m_shader_program.SetUniformValue(8, value);
			}
		}
		#endregion

		#region Library methods

		/// <summary>
		/// Inverts the argument: f 0 sends 1.0, the constructor default, and f 0.25 sends 0.75.
		/// </summary>
		public void setPixelate(float f)
		{
			console_shader.SetPixelate(1.0f - f);
		}

		public void setShake(float f)
		{
			console_shader.SetShake(f);
		}

		public void setWindow(float fx, float fy, float fs)
		{
			console_shader.SetWX(fx);
			console_shader.SetWY(fy);
			console_shader.SetWS(fs);
		}

		/// <summary>
		/// Sets a size of 200, far above the 0 to 1 range that the fades step through.
		/// </summary>
		public void setWindowOff()
		{
			console_shader.SetWX(0.5f);
			console_shader.SetWY(0.5f);
			console_shader.SetWS(200.0f);
		}

		#endregion

		/// <summary>
		/// Draws backPlate 1.2 times as wide as the screen is tall, centred horizontally, e.g. 544
		/// tall gives 652.8 wide at x 153.6. Scale acts as the size in pixels.
		/// </summary>
		private void background()
		{
			float screen_ratio = 1.2f;

			SpriteUV backg = new SpriteUV(backPlate)
			{
				Position = new Vector2((screen_width - (screen_height * screen_ratio)) / 2, 0),
				Scale = new Vector2(screen_height * screen_ratio, screen_height)
			};

			scene.AddChild(backg);
		}

		/// <summary>
		/// Scales the art to the viewport width while keeping its aspect ratio, with its
		/// bottom-left corner at the origin, so it may be taller or shorter than the screen.
		/// </summary>
		private void artBackground(TextureInfo art)
		{
			float scale = (float)screen_width / art.Texture.Width;
			SpriteUV backg = new SpriteUV(art)
			{
				Position = new Vector2(0, 0),
				Scale = new Vector2(art.Texture.Width * scale, art.Texture.Height * scale)
			};

			scene.AddChild(backg);
		}

		#region Audio

		public void loadMusic()
		{
			title = new Sce.PlayStation.Core.Audio.Bgm("/Application/Resources/music/title_theme.mp3");
			intro = new Sce.PlayStation.Core.Audio.Bgm("/Application/Resources/music/intro_theme.mp3");
			takeoff = new Sce.PlayStation.Core.Audio.Bgm("/Application/Resources/music/takeoff.mp3");
			station = new Sce.PlayStation.Core.Audio.Bgm("/Application/Resources/music/station_theme.mp3");
			// Five tracks, so playShooterMusic accepts only indices 0 to 4.
			shooter = new Sce.PlayStation.Core.Audio.Bgm[5];
			shooter [0] = new Sce.PlayStation.Core.Audio.Bgm ("/Application/Resources/music/space_theme_one.mp3");
			shooter [1] = new Sce.PlayStation.Core.Audio.Bgm ("/Application/Resources/music/space_theme_two.mp3");
			shooter [2] = new Sce.PlayStation.Core.Audio.Bgm ("/Application/Resources/music/space_theme_three.mp3");
			shooter [3] = new Sce.PlayStation.Core.Audio.Bgm ("/Application/Resources/music/space_theme_four.mp3");
			shooter [4] = new Sce.PlayStation.Core.Audio.Bgm ("/Application/Resources/music/space_theme_five.mp3");
		}

		/// <summary>
		/// Disposes the player and nulls it, so only one music player exists at a time and the play
		/// methods can call this first without checks.
		/// </summary>
		public void stopMusic()
		{
			// stop any music
			if (musicPlayer != null) {
				if (musicPlayer.Status == Sce.PlayStation.Core.Audio.BgmStatus.Playing) musicPlayer.Stop ();
				musicPlayer.Dispose ();
				musicPlayer = null;
			}
		}

		public void playTitleMusic()
		{
			stopMusic();
			musicPlayer = title.CreatePlayer ();
			musicPlayer.Loop = true;
			musicPlayer.Volume = mvol;
			musicPlayer.Play ();
		}

		public void playIntroMusic()
		{
			stopMusic();
			musicPlayer = intro.CreatePlayer ();
			musicPlayer.Loop = true;
			musicPlayer.Volume = mvol;
			musicPlayer.Play ();
		}

		public void playLaunchMusic()
		{
			stopMusic();
			musicPlayer = takeoff.CreatePlayer ();
			// Plays once rather than looping, and leaves the new player's default volume as is.
			musicPlayer.Loop = false;
			musicPlayer.Play ();
		}

		public void playStationMusic()
		{
			stopMusic ();
			musicPlayer = station.CreatePlayer ();
			musicPlayer.Volume = mvol;
			musicPlayer.Loop = true;
			musicPlayer.Play ();
		}

		public void playShooterMusic(int i)
		{
			stopMusic ();
			musicPlayer = shooter[i].CreatePlayer ();
			musicPlayer.Loop = true;
			musicPlayer.Volume = mvol;
			musicPlayer.Play ();
		}

		/// <summary>
		/// Each play method depends on loadSounds having created its player.
		/// </summary>
		public void playCollect()
		{
			collect.Play();
		}
		public void playExplosion()
		{
			explosion.Play();
		}
		public void playMenuIn()
		{
			menu_in.Play();
		}
		public void playMenuOut()
		{
			menu_out.Play();
		}
		public void playShoot()
		{
			shoot.Play();
		}
		public void playShoot2()
		{
			shoot2.Play();
		}
		public void playMissile()
		{
			missile.Play();
		}
		public void playHurt()
		{
			hurt.Play();
		}
		public void playMove()
		{
			move.Play();
		}
		public void playSuccess()
		{
			success.Play();
		}

		public void playPing()
		{
			ping.Play ();
		}

		public void playJump()
		{
			jump.Play ();
		}

		public void playFail()
		{
			fail.Play ();
		}

		public void playSelect()
		{
			sel.Play ();
		}

		public void playUmb()
		{
			umb.Play ();
		}

		public void playSpeedUp()
		{
            speedup.Play();
		}

		public void playSpeedDown()
		{
            speeddown.Play();
		}

		public void loadSounds()
		{
			sel = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/select.wav").CreatePlayer();
			ping = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/ping.wav").CreatePlayer();
			jump = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/jump.wav").CreatePlayer();
			fail = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/fail.wav").CreatePlayer();
			umb = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/umb.wav").CreatePlayer();
			speedup = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/speedup.wav").CreatePlayer();
			speeddown = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/speeddown.wav").CreatePlayer();
			collect = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/collect.wav").CreatePlayer();
			explosion = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/explosion.wav").CreatePlayer();
			menu_in = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/in.wav").CreatePlayer();
			menu_out = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/out.wav").CreatePlayer();
			shoot = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/shoot.wav").CreatePlayer();
			shoot2 = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/shoot2.wav").CreatePlayer();
			missile = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/missile.wav").CreatePlayer();
			hurt = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/hurt.wav").CreatePlayer();
			move = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/move.wav").CreatePlayer();
			success = new Sce.PlayStation.Core.Audio.Sound("/Application/Resources/Sounds/success.wav").CreatePlayer();
            // Every effect player is set to the same volume of 0.3.
            float boost = 0.3f;
            sel.Volume = boost;
            ping.Volume = boost;
            jump.Volume = boost;
            fail.Volume = boost;
            umb.Volume = boost;
            speedup.Volume = boost;
            speeddown.Volume = boost;
            collect.Volume = boost;
            explosion.Volume = boost;
            menu_in.Volume = boost;
            menu_out.Volume = boost;
            shoot.Volume = boost;
            shoot2.Volume = boost;
            missile.Volume = boost;
            hurt.Volume = boost;
            move.Volume = boost;
            success.Volume = boost;
		}
		#endregion
	}
}
