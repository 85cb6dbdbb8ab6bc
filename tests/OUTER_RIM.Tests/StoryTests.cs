/*
 * Follows a game from boot through the title and the intro to the station and the win text, and
 * checks the screen modes and the fade through the nodes the Director renders. The Shader helper
 * picks the shader program of the last rendered sprite that has a shader. The fade test reads one
 * of that program's uniform values each frame to follow the window.
 */
using System.Collections.Generic;
using System.Linq;
using EntityEngine;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

namespace OUTER_RIM.Tests
{
	public class StoryTests
	{
		[Fact]
		public void BootTitleAndSkippedIntroReachTheStationWithACannon()
		{
			using Game game = new Game();
			Assert.Equal(World.STATE_BOOT, game.world.state);
			// A new game starts at boot and is played until the splash screen appears.
			game.PlayUntil(() => game.world.state == World.STATE_SPLASH);
			game.Settle();
			game.Press("Start");
			Assert.Equal(World.STATE_MENU, game.world.state);
			Assert.Equal(new[] { "New Game", "Load Game" }, game.Options);
			// This list can't be put away: a game must be chosen.
			game.Press("Circle");
			Assert.Equal(1, game.StackSize);
			// Cross picks the first entry, New Game.
			game.Press("Cross");
			Assert.Equal(World.STATE_GAME_INTRO, game.world.state);
			// Start skips the whole intro; the new run holds only the basic cannon, equipped, and
			// no money.
			game.Press("Start");
			Assert.Equal(World.STATE_GAME_STATION, game.world.state);
			World.InventoryItem cannon = Assert.Single(game.world.inventory);
			Assert.Equal(World.ITEM_BASIC_CANNON, cannon.id);
			Assert.True(cannon.equiped);
			Assert.Equal(0, game.world.player_money);
		}

		[Fact]
		public void CrossPagesThroughTheIntroIntoTheStation()
		{
			using Game game = Game.Title();
			game.Choose("New Game");
			// Each of the six intro pages shows its text while introPart counts the pages, and the
			// sixth Read lands in the station.
			for (int page = 0; page < 6; page++)
			{
				Assert.Equal(World.STATE_GAME_INTRO, game.world.state);
				Assert.Equal(page, game.world.introPart);
				Assert.Equal(Dialogue.introText[page], game.Text);
				game.Read();
			}
			Assert.Equal(World.STATE_GAME_STATION, game.world.state);
			Assert.True(Assert.Single(game.world.inventory).equiped);
		}

		[Fact]
		public void FinishingTheLastMissionShowsTheWinTextThenTheStation()
		{
			using Game game = Game.InFlight("E");
			// At scene 8 with mission 65, reaching the flight's end moves the game to scene 9,
			// logs mission 29 and shows the win text.
			game.world.scene = 8;
			game.world.missionID = 65;
			game.PlayUntil(() => game.world.state == World.STATE_GAME_WIN, max: 300);
			game.Settle();
			Assert.Equal(9, game.world.scene);
			Assert.True(game.world.missionLog[29]);
			Assert.Equal(Dialogue.winText, game.Text);
			game.Read();
			Assert.Equal(World.STATE_GAME_STATION, game.world.state);
			Assert.Equal(0, game.StackSize);
		}

		private static ShaderProgram Shader(IEnumerable<Node> nodes)
		{
			return nodes.OfType<SpriteUV>().Last(s => s.Shader != null).Shader.GetShaderProgram();
		}

		[Fact]
		public void SelectCyclesTheSixScreenModes()
		{
			using Game game = Game.InStation(0);
			List<(float, int)> modes = new List<(float, int)>();
			// Seven samples for six presses: the first and last must match, which shows the six
			// modes cycle back to the start.
			for (int i = 0; i <= 6; i++)
			{
				List<Node> shown = Director.Instance.Rendered;
				// The frame's width, and whether a backdrop is drawn behind it.
				modes.Add((shown.OfType<SpriteUV>().Last().Quad.X.X, shown.Count));
				game.Press("Select");
			}
			// 160 * 544 / 144 is about 604.4.
			float tall = 160 * 544 / 144f;
			Assert.Equal(new[] { (480f, 2), (480f, 1), (480f, 2), (tall, 2), (tall, 1), (960f, 1), (480f, 2) }, modes);
		}

		[Fact]
		public void AFadeClosesTheWindowAndOpensItAgain()
		{
			using Game game = new Game();
			List<float> window = new List<float>();
			while (game.world.state != World.STATE_SPLASH || game.world.fadefrom)
			{
				game.Play("");
				window.Add((float)Shader(Director.Instance.Rendered).UniformValues[8]);
			}
			game.Play("", 5);
			window.Add((float)Shader(Director.Instance.Rendered).UniformValues[8]);
			// 200 leaves the window open while no fade runs; a fade steps it from 1 down to 0, and
			// back up.
			List<float> fade = window.SkipWhile(w => w > 1).ToList();
			// closing counts the leading run in which each value is lower than the one before.
			int closing = fade.TakeWhile((w, i) => i == 0 || w < fade[i - 1]).Count();
			Assert.InRange(closing, 45, 55);
			Assert.InRange(fade[closing - 1], 0f, 0.02f);
			// opening starts at the first value not above 0 and must rise for 15 to 20 frames.
			List<float> opening = fade.SkipWhile(w => w > 0).ToList();
			Assert.InRange(opening.TakeWhile((w, i) => i == 0 || w > opening[i - 1]).Count(), 15, 20);
			Assert.InRange(fade.Last(), 0.9f, 1f);
		}
	}
}
