// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.Core.Input: the gamepad's buttons,
// read from a line of button names that SystemEvents.CheckEvents hands on once a frame.
using System;

namespace Sce.PlayStation.Core.Input
{
	[Flags]
	public enum GamePadButtons
	{
		Up = 1,
		Down = 2,
		Left = 4,
		Right = 8,
		Cross = 16,
		Circle = 32,
		Square = 64,
		Triangle = 128,
		R = 256,
		Start = 512,
		Select = 1024
	}

	public static class GamePad
	{
		/// <summary>
		/// The buttons held in this frame.
		/// </summary>
		public static GamePadButtons Buttons { get; private set; }
		/// <summary>
		/// The buttons held in this frame and not in the one before.
		/// </summary>
		public static GamePadButtons ButtonsDown { get; private set; }

		internal static void Read(string line)
		{
			GamePadButtons held = 0;
			foreach (string name in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
				if (Enum.TryParse(name, false, out GamePadButtons button))
					held |= button;
			ButtonsDown = held & ~Buttons;
			Buttons = held;
		}
	}
}
