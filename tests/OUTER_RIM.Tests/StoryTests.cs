using EntityEngine;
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
			game.PlayUntil(() => game.world.state == World.STATE_SPLASH);
			game.Settle();
			game.Press("Start");
			Assert.Equal(World.STATE_MENU, game.world.state);
			Assert.Equal(new[] { "New Game", "Load Game" }, game.Options);
			game.Press("Cross");
			Assert.Equal(World.STATE_GAME_INTRO, game.world.state);
			game.Press("Start");
			Assert.Equal(World.STATE_GAME_STATION, game.world.state);
			World.InventoryItem cannon = Assert.Single(game.world.inventory);
			Assert.Equal(World.ITEM_BASIC_CANNON, cannon.id);
			Assert.True(cannon.equiped);
			Assert.Equal(0, game.world.player_money);
		}
	}
}
