// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.Core.Audio. No sound device is
// driven and no file is opened: players keep their settings and a status, and since nothing
// plays, a sound is Stopped again once played.
using System;

namespace Sce.PlayStation.Core.Audio
{
	public enum BgmStatus
	{
		Stopped,
		Playing
	}

	public enum SoundStatus
	{
		Stopped,
		Playing
	}

	public class Bgm
	{
		public Bgm(string filename)
		{
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer();
		}
	}

	public class BgmPlayer : IDisposable
	{
		public bool Loop { get; set; }
		public float Volume { get; set; } = 1.0f;
		public BgmStatus Status { get; private set; }

		public void Play()
		{
			Status = BgmStatus.Playing;
		}

		public void Stop()
		{
			Status = BgmStatus.Stopped;
		}

		public void Dispose()
		{
			Status = BgmStatus.Stopped;
		}
	}

	public class Sound
	{
		public Sound(string filename)
		{
		}

		public SoundPlayer CreatePlayer()
		{
			return new SoundPlayer();
		}
	}

	public class SoundPlayer
	{
		public float Volume { get; set; } = 1.0f;
		public SoundStatus Status { get; private set; }

		public void Play()
		{
			Status = SoundStatus.Stopped;
		}
	}
}
