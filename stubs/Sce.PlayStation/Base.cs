// Stand-in for the PlayStation Mobile SDK's GameEngine2D.Base: textures, quads, colours, a little
// maths and Input2, the gamepad as the game reads it (held and newly pressed buttons of the frame
// that SystemEvents.CheckEvents read last).
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public class TextureInfo
	{
		public Texture2D Texture;

		public TextureInfo(string filename) : this(new Texture2D(filename, false))
		{
		}

		public TextureInfo(Texture2D texture)
		{
			Texture = texture;
		}

		public TextureInfo(Texture2D texture, Vector2i numTiles) : this(texture)
		{
		}
	}

	public struct Bounds2
	{
		public Vector2 Min, Max;

		public Bounds2(Vector2 min, Vector2 max)
		{
			Min = min;
			Max = max;
		}
	}

	/// <summary>
	/// A quad: its corner T and its two sides X and Y.
	/// </summary>
	public struct TRS
	{
		public Vector2 T, X, Y;

		public TRS(Bounds2 bounds)
		{
			T = bounds.Min;
			X = new Vector2(bounds.Max.X - bounds.Min.X, 0);
			Y = new Vector2(0, bounds.Max.Y - bounds.Min.Y);
		}
	}

	public static class Colors
	{
		public static Vector4 White = new Vector4(1, 1, 1, 1);
		public static Vector4 Black = new Vector4(0, 0, 0, 1);
		public static Vector4 Grey90 = new Vector4(0.9f, 0.9f, 0.9f, 1);
	}

	public static class Math
	{
		/// <summary>
		/// Flips V: u stays, v becomes 1 - v.
		/// </summary>
		public static Vector4 UV_TransformFlipV = new Vector4(1, -1, 0, 1);

		public static float Lerp(float a, float b, float x)
		{
			return a + (b - a) * x;
		}
	}

	public static class Common
	{
		public static void DisposeAndNullify<T>(ref T obj) where T : class, IDisposable
		{
			if (obj != null)
				obj.Dispose();
			obj = null;
		}
	}

	public class ButtonState
	{
		private GamePadButtons button;

		public ButtonState(GamePadButtons button)
		{
			this.button = button;
		}

		public bool Down
		{
			get { return (GamePad.Buttons & button) != 0; }
		}

		public bool Press
		{
			get { return (GamePad.ButtonsDown & button) != 0; }
		}
	}

	public class GamePadState
	{
		public ButtonState Up = new ButtonState(GamePadButtons.Up);
		public ButtonState Down = new ButtonState(GamePadButtons.Down);
		public ButtonState Left = new ButtonState(GamePadButtons.Left);
		public ButtonState Right = new ButtonState(GamePadButtons.Right);
		public ButtonState Cross = new ButtonState(GamePadButtons.Cross);
		public ButtonState Circle = new ButtonState(GamePadButtons.Circle);
		public ButtonState Square = new ButtonState(GamePadButtons.Square);
		public ButtonState Triangle = new ButtonState(GamePadButtons.Triangle);
		public ButtonState R = new ButtonState(GamePadButtons.R);
		public ButtonState Start = new ButtonState(GamePadButtons.Start);
		public ButtonState Select = new ButtonState(GamePadButtons.Select);
	}

	public static class Input2
	{
		public static GamePadState GamePad0 = new GamePadState();
	}
}
