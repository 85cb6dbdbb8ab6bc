using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using EntityEngine;
using OUTER_RIM;
using Xunit;

// The UI stack and the gamepad are static: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OUTER_RIM.Tests
{
	/// <summary>
	/// Runs AppMain.Main on a thread of its own, its standard input a feed that the test fills one
	/// frame (a line of button names) at a time. Each call returns once the game asks for the next.
	/// </summary>
	public sealed class Game : IDisposable
	{
		public const string SAVE = "/Documents/data.bin";
		public const string PERMISSION = "/Documents/FullGamePermission.file";

		private sealed class Stopped : Exception
		{
		}

		private sealed class Feed : TextReader
		{
			public readonly BlockingCollection<string> lines = new BlockingCollection<string>();
			public readonly SemaphoreSlim asked = new SemaphoreSlim(0);
			public volatile bool atFrameStart;

			public override string ReadLine()
			{
				atFrameStart = new StackTrace().GetFrames().Any(f => f.GetMethod().Name == "frameStart");
				asked.Release();
				string line = lines.Take();
				if (line == null)
					throw new Stopped();
				return line;
			}
		}

		private readonly Feed feed = new Feed();
		private readonly Thread thread;
		private Exception failure;

		public Game()
		{
			UIContainer.getContainer().flush();
			Console.SetIn(feed);
			thread = new Thread(() =>
			{
				try
				{
					AppMain.Main(new string[0]);
				}
				catch (Stopped)
				{
				}
				catch (Exception e)
				{
					failure = e;
					feed.asked.Release();
				}
			});
			thread.IsBackground = true;
			thread.Start();
			Wait();
		}

		/// <summary>
		/// A new game standing in the station at the given scene, as the program leaves it after a
		/// new game: an empty inventory, 0cr and the man at his first place.
		/// </summary>
		public static Game InStation(int scene)
		{
			Game game = new Game();
			game.world.newGame();
			game.world.scene = scene;
			game.world.state = World.STATE_GAME_STATION;
			game.Play("");
			return game;
		}

		/// <summary>
		/// A new run standing at the title's New Game / Load Game list.
		/// </summary>
		public static Game Title()
		{
			Game game = new Game();
			game.PlayUntil(() => game.world.state == World.STATE_SPLASH);
			game.Settle();
			game.Press("Start");
			return game;
		}

		/// <summary>
		/// A flight of the plan under way, the items equipped, the launch sequence cut short.
		/// </summary>
		public static Game InFlight(string plan, params int[] equipped)
		{
			Game game = InStation(1);
			foreach (int id in equipped)
			{
				World.InventoryItem item = game.world.all[id].dupe();
				item.equiped = true;
				game.world.addToInventory(item);
			}
			game.world.missionString = plan;
			game.Talk(World.EVENT_LEAVE_STATION);
			game.world.player_ship.x = 180;
			game.PlayUntil(() => game.world.state == World.STATE_GAME_SHOOTER);
			game.Settle();
			return game;
		}

		public World world
		{
			get { return (World)typeof(AppMain).GetField("world", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
		}

		private void Wait()
		{
			if (!feed.asked.Wait(TimeSpan.FromSeconds(30)) || failure != null)
				throw new Exception("The game stopped.", failure);
		}

		/// <summary>
		/// Plays frames holding the given buttons.
		/// </summary>
		public void Play(string buttons, int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				feed.lines.Add(buttons);
				Wait();
			}
		}

		/// <summary>
		/// Plays empty frames until the game waits at the start of its loop's next frame, past any
		/// fade, with no fade from black to come.
		/// </summary>
		public void Settle()
		{
			PlayUntil(() => feed.atFrameStart && !world.fadefrom);
		}

		/// <summary>
		/// One press of a button: a frame holding it and one without, then any fade it started.
		/// </summary>
		public void Press(string button)
		{
			Play(button);
			Play("");
			Settle();
		}

		public void PlayUntil(Func<bool> done, string buttons = "", int max = 400)
		{
			for (int i = 0; !done(); i++)
			{
				Assert.True(i < max, "gave up waiting");
				Play(buttons);
			}
		}

		public int StackSize
		{
			get { return UIContainer.getContainer().getStackSize(); }
		}

		/// <summary>
		/// The open UI, its top first.
		/// </summary>
		public IList Stack
		{
			get { return (IList)typeof(UIContainer).GetField("stack", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UIContainer.getContainer()); }
		}

		public UIComponent Top
		{
			get { return Stack.Count == 0 ? null : (UIComponent)Stack[0]; }
		}

		private static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// The whole text of the box on top.
		/// </summary>
		public string Text
		{
			get { return TextOf(Top); }
		}

		public static string TextOf(object box)
		{
			return (string)Field(box, "text");
		}

		/// <summary>
		/// The speaker of the named box on top.
		/// </summary>
		public string Speaker
		{
			get { return (string)Field(Top, "name"); }
		}

		/// <summary>
		/// The entries of the options list on top.
		/// </summary>
		public string[] Options
		{
			get { return ((IEnumerable)Field(Top, "commands")).Cast<object>().Select(c => (string)Field(c, "text")).ToArray(); }
		}

		/// <summary>
		/// Closes the box on top, paging through it with Cross: a press turns a page once it is
		/// shown, and Cross held shows it two letters a frame.
		/// </summary>
		public void Read()
		{
			UIComponent box = Top;
			Func<bool> shown = () => Top != box || (int)Field(box, box is TextBox ? "showing" : "max") >= (int)Field(box, "len");
			for (int i = 0; Top == box; i++)
			{
				Assert.True(i < 100, "gave up reading");
				Play("Cross");
				PlayUntil(shown, "Cross");
				Play("");
			}
			Settle();
		}

		/// <summary>
		/// Moves the cursor of the options list on top to the entry and presses Cross.
		/// </summary>
		public void Choose(string entry)
		{
			int index = Array.IndexOf(Options, entry);
			Assert.True(index >= 0, entry + " is not offered: " + string.Join(", ", Options));
			while ((int)Field(Top, "position") < index)
				Press("Down");
			while ((int)Field(Top, "position") > index)
				Press("Up");
			Press("Cross");
		}

		/// <summary>
		/// Walks the man to just below the interaction tile of the command, facing it, and presses
		/// Cross.
		/// </summary>
		public void Talk(int command)
		{
			world.player_man.x = (30 + 2 * command) * 8 + 4;
			world.player_man.y = 85 * 8 + 8;
			Play("Up");
			Press("Cross");
		}

		/// <summary>
		/// Opens the pause menu and chooses the entry.
		/// </summary>
		public void Pause(string entry)
		{
			Press("Start");
			Choose(entry);
		}

		public World.InventoryItem Item(int id)
		{
			return world.inventory.FirstOrDefault(i => i.id == id);
		}

		public void Dispose()
		{
			feed.lines.Add(null);
			// A game caught in an endless loop is left behind rather than holding the run.
			thread.Join(TimeSpan.FromSeconds(30));
			UIContainer.getContainer().flush();
		}
	}
}
