// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.Core.Environment. The system's events
// are the gamepad: each CheckEvents reads one line of standard input, the buttons held during that
// frame, and the end of the input closes the app as the system would.
using System;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		public static void CheckEvents()
		{
			string line = Console.In.ReadLine();
			if (line == null)
				System.Environment.Exit(0);
			GamePad.Read(line);
		}
	}

	public enum CommonDialogResult
	{
		OK,
		Canceled,
		Aborted,
		Error
	}

	public enum CommonDialogState
	{
		None,
		Running,
		Finished
	}
}
