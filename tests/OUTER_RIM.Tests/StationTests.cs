/*
 * Drives a station game through its Game helper and checks walking, talking, the pause menu, the
 * inventory, missions, shops, crafting, help and saving. Most tests build the game with
 * Game.InStation at a given scene. They feed it button presses, talk events and menu choices, then
 * assert on the world, the top of the UI stack, and its text, speaker and options. Several tests
 * flush the UIContainer between talks so the next talk starts from an empty stack. The save tests
 * wrap their work in try and finally so the save file never outlives them.
 */
using System.IO;
using EntityEngine;
using Xunit;

namespace OUTER_RIM.Tests
{
	public class StationTests
	{
		[Fact]
		public void TheManWalksRunsAndIsStoppedByTheWalls()
		{
			using Game game = Game.InStation(0);
			Entity man = game.world.player_man;
			// The man starts at 464, 720.
			Assert.Equal((464f, 720f), (man.x, man.y));
			game.Play("Up");
			// One frame of Up moves him 2 pixels, from 720 to 718; holding Circle doubles the
			// step, so 718 becomes 714.
			Assert.Equal(718, man.y);
			game.Play("Up Circle");
			Assert.Equal(714, man.y);
			// Forty frames at 2 pixels would carry him to 794, so stopping at 754 shows the wall,
			// not the frame count, halting him.
			game.Play("Down", 40);
			// The border wall starts at y 760 and the man's box reaches 4 pixels below him.
			Assert.Equal(754, man.y);
			// Two hundred running frames at 4 pixels would take x from 464 far below zero; he
			// halts at 12 against the left wall.
			game.Play("Left Circle", 200);
			Assert.Equal(12, man.x);
		}

		[Fact]
		public void CrossOnTheGameMachinePagesThroughItsBox()
		{
			using Game game = Game.InStation(0);
			// The game machine stands right above where the man starts.
			game.Play("Up", 17);
			// Cross while facing the machine opens a text box that holds the machine's
			// description.
			game.Press("Cross");
			Assert.IsType<TextBox>(game.Top);
			Assert.StartsWith("Some sort of game machine.", game.Text);
			// Reading the box to its end empties the stack, and the door event then answers
			// without the man having to walk there.
			game.Read();
			Assert.Equal(0, game.StackSize);
			game.Talk(World.EVENT_USE_DOOR);
			Assert.Equal("This door is locked.", game.Text);
		}

		[Fact]
		public void CptnVeeMovesTheStoryOn()
		{
			using Game game = Game.InStation(0);
			// At scene 0, talking to Cptn Vee moves the story to scene 1; a second talk at scene 1
			// leaves it there, and at scene 2 he moves it on to 3.
			game.Talk(World.EVENT_TALK_CPTN);
			Assert.Equal("Cptn Vee", game.Speaker);
			Assert.Equal(1, game.world.scene);
			UIContainer.getContainer().flush();
			game.Talk(World.EVENT_TALK_CPTN);
			Assert.Equal(1, game.world.scene);
			UIContainer.getContainer().flush();
			game.world.scene = 2;
			game.Talk(World.EVENT_TALK_CPTN);
			Assert.Equal(3, game.world.scene);
		}

		[Fact]
		public void EveryoneInTheStationAnswers()
		{
			using Game game = Game.InStation(3);
			// Entry 0 is never read because talk commands start at 1, and the null entry means
			// command 12's speaker is not checked, only that a box opens.
			string[] speakers = { "Sally", "Sally", "Rob", "Glorvib", "Cptn Vee", "Thom", "Dave", "Roland", "Yuto", "Stephen", "Nick", "Baz", null, "Door" };
			for (int command = 1; command < speakers.Length; command++)
			{
				game.Talk(command);
				// Each talk puts exactly one box on the stack; the flush clears it so the next
				// check of 1 still holds.
				Assert.Equal(1, game.StackSize);
				if (speakers[command] != null)
					Assert.Equal(speakers[command], game.Speaker);
				UIContainer.getContainer().flush();
			}
		}

		[Fact]
		public void ShopsDeskAndDoorOfferNothingBeforeTheirScene()
		{
			using Game game = Game.InStation(0);
			// Before their scene, each of these events gives a single box that one Read closes,
			// leaving nothing behind.
			foreach (int command in new[] { World.EVENT_TALK_SHOP_L, World.EVENT_TALK_SHOP_R, World.EVENT_TALK_QUEST_U, World.EVENT_YOUR_DOOR })
			{
				game.Talk(command);
				game.Read();
				Assert.Equal(0, game.StackSize);
			}
		}

		[Fact]
		public void PauseMenuReturnsAndQuitsToTheTitleWithANewGame()
		{
			using Game game = Game.InStation(3);
			game.world.player_money = 500;
			game.world.addToInventory(game.world.all[World.ITEM_BASIC_CANNON].dupe());
			game.Press("Start");
			Assert.Equal(new[] { "Inventory", "MAP", "Buttons", "Quit game", "Return" }, game.Options);
			// A second Start leaves the pause menu open; only choosing Return closes it.
			game.Press("Start");
			Assert.Equal(1, game.StackSize);
			game.Choose("Return");
			Assert.Equal(0, game.StackSize);
			game.Pause("MAP");
			Assert.IsType<UIMap>(game.Top);
			game.Press("Cross");
			game.Choose("Buttons");
			Assert.IsType<ListBox>(game.Top);
			game.Press("Circle");
			// Quitting returns to the title and wipes the run: the money, the cannon and the scene
			// are all reset.
			game.Choose("Quit game");
			Assert.Equal(World.STATE_SPLASH, game.world.state);
			Assert.Empty(game.world.inventory);
			Assert.Equal(0, game.world.player_money);
			Assert.Equal(0, game.world.scene);
		}

		[Fact]
		public void InventoryEquipsUpToFourAndDiscards()
		{
			using Game game = Game.InStation(3);
			// The loop below equips the first four entries in order, moving down after each one.
			int[] ids = { World.ITEM_BASIC_CANNON, World.ITEM_FLAME_CANNON, World.ITEM_DRONE_U, World.ITEM_DRONE_D, World.ITEM_DRONE_L, World.ITEM_SCRAP_METAL };
			foreach (int id in ids)
				game.world.addToInventory(game.world.all[id].dupe());
			game.Pause("Inventory");
			Assert.IsType<Inventory>(game.Top);
			for (int i = 0; i < 4; i++)
			{
				game.Press("Cross");
				game.Choose("Equip");
				game.Press("Down");
			}
			Assert.Equal(4, game.world.getEquipCount());
			// The fifth entry, the left drone, is refused with a message and stays unequipped.
			game.Press("Cross");
			game.Choose("Equip");
			Assert.Equal("Four items already equiped.", game.Text);
			game.Read();
			Assert.False(game.Item(World.ITEM_DRONE_L).equiped);
			// After the message the cursor is still on the left drone, so one Down reaches scrap
			// metal, the sixth entry.
			game.Press("Down");
			game.Press("Cross");
			// A resource has nothing to equip.
			Assert.Equal(new[] { "Discard", "back" }, game.Options);
			game.Choose("Discard");
			Assert.Null(game.Item(World.ITEM_SCRAP_METAL));
			// Discarding puts the cursor back on the first entry.
			game.Press("Cross");
			// The first entry is the basic cannon, equipped earlier, so its menu offers Unequip
			// and the count drops from 4 to 3.
			game.Choose("Unequip");
			Assert.False(game.Item(World.ITEM_BASIC_CANNON).equiped);
			Assert.Equal(3, game.world.getEquipCount());
		}

		[Fact]
		public void ThomOffersTheFirstMissionThenTierOne()
		{
			using Game game = Game.InStation(1);
			// At scene 1 the tier-one list holds a single mission.
			game.Talk(World.EVENT_TALK_QUEST_U);
			game.Read();
			Assert.Equal(new[] { "Mission Tier 1", "unlock full game...", "back" }, game.Options);
			game.Choose("Mission Tier 1");
			Assert.Equal(new[] { "Explore the asteroid belt.", "Cancel" }, game.Options);
			game.Choose("Explore the asteroid belt.");
			Assert.Equal("Thom", game.Speaker);
			game.Read();
			Assert.Equal(new[] { "TAKE MISSION", "CANCEL" }, game.Options);
			game.Choose("TAKE MISSION");
			// Taking the mission stores its id, its credits and its flight string on the world.
			Assert.Equal(11, game.world.missionID);
			Assert.Equal(11, game.world.credsForMission);
			Assert.Equal("AAAEAAAEAAE", game.world.missionString);

			// At scene 3, with mission 1 logged as done, the tier lists five missions.
			game.world.scene = 3;
			game.world.missionLog[1] = true;
			UIContainer.getContainer().flush();
			game.Talk(World.EVENT_TALK_QUEST_U);
			game.Read();
			game.Choose("Mission Tier 1");
			Assert.Equal(new[] { "Explore the asteroid belt.", "Weapons lab raid #", "Abandoned ship", "Scrap Yard Assault", "Megaship One", "Cancel" }, game.Options);
			game.Choose("Megaship One");
			game.Read();
			// CANCEL brings back a box from Thom that, once read, returns to the mission tiers.
			game.Choose("CANCEL");
			Assert.Equal("Thom", game.Speaker);
			game.Read();
			Assert.Equal("Mission Tier 1", game.Options[0]);
			game.Choose("Mission Tier 1");
			game.Choose("Megaship One");
			game.Read();
			game.Choose("TAKE MISSION");
			Assert.Equal(15, game.world.missionID);
			Assert.Equal(45, game.world.credsForMission);
			Assert.Equal("LLLLLLL0", game.world.missionString);
		}

		[Fact]
		public void RobSellsWithTheQuantityPickerAndRefusesTooLittleMoney()
		{
			using Game game = Game.InStation(2);
			// One hundred money is enough for three scrap metal but not for one shield restore.
			game.world.player_money = 100;
			game.Talk(World.EVENT_TALK_SHOP_L);
			game.Read();
			Assert.Equal(new[] { "Buy Items", "Buy Weapons", "Buy Drones", "Sell", "Nothing" }, game.Options);
			game.Choose("Buy Items");
			Assert.IsType<Shop>(game.Top);
			// The shield restore first, then scrap metal.
			game.Press("Down");
			game.Press("Cross");
			game.Choose("Buy");
			// The picker starts at 0 and goes no lower; confirming 0 buys nothing.
			game.Press("Left");
			game.Press("Cross");
			Assert.IsType<Shop>(game.Top);
			Assert.Empty(game.world.inventory);
			game.Press("Cross");
			game.Choose("Buy");
			// Four Rights and a Left set the picker to 3. At 5 each, that costs 15 and takes the
			// money from 100 to 85.
			for (int i = 0; i < 4; i++)
				game.Press("Right");
			game.Press("Left");
			game.Press("Cross");
			Assert.Equal("You bought 3 'SCRAP METAL'.", game.Text);
			Assert.Equal(85, game.world.player_money);
			Assert.Equal(3, game.world.getNumberOfInInventory(World.ITEM_SCRAP_METAL));
			game.Read();
			// Up goes back to the shield restore. One of them costs more than the 85 left, so the
			// purchase is refused and nothing is added.
			game.Press("Up");
			game.Press("Cross");
			game.Choose("Buy");
			game.Press("Right");
			game.Press("Cross");
			Assert.Equal("Not enough money, human.", game.Text);
			Assert.Equal(85, game.world.player_money);
			Assert.Equal(0, game.world.getNumberOfInInventory(World.ITEM_SHIELD_RESTORE));
		}

		[Fact]
		public void ShopListsFollowTheScene()
		{
			using Game game = Game.InStation(2);
			// Stores are rebuilt from the scene: at scene 2 the lists hold 19 items, 8 drones and
			// 12 weapons, and at scene 8 they hold 31, 21 and 26.
			game.world.repopulateStores();
			Assert.Equal(1 + 12 + 6, game.world.shop_items.Count);
			Assert.Equal(8, game.world.shop_drones.Count);
			Assert.Equal(12, game.world.shop_weapons.Count);
			game.world.scene = 8;
			game.world.repopulateStores();
			Assert.Equal(1 + 24 + 6, game.world.shop_items.Count);
			Assert.Equal(21, game.world.shop_drones.Count);
			Assert.Equal(26, game.world.shop_weapons.Count);
		}

		[Fact]
		public void RobBuysForHalfTheValueAndDiscards()
		{
			using Game game = Game.InStation(2);
			game.world.addToInventory(game.world.all[World.ITEM_STEEL_PLATE].dupe(2));
			game.world.addToInventory(game.world.all[World.ITEM_GEMS].dupe(1));
			game.Talk(World.EVENT_TALK_SHOP_L);
			game.Read();
			game.Choose("Sell");
			Assert.IsType<Sell>(game.Top);
			// Selling the first entry sells one of the two steel plates for 5 and keeps the other.
			game.Press("Cross");
			game.Choose("Sell");
			Assert.Equal(5, game.world.player_money);
			Assert.Equal(1, game.world.getNumberOfInInventory(World.ITEM_STEEL_PLATE));
			// Down moves to the gems, and discarding them pays nothing, so the money stays at 5.
			game.Press("Down");
			game.Press("Cross");
			game.Choose("Discard");
			Assert.Null(game.Item(World.ITEM_GEMS));
			Assert.Equal(5, game.world.player_money);
		}

		[Fact]
		public void GlorvibCraftsFromPartsAndMoneyAndRefusesWithout()
		{
			using Game game = Game.InStation(2);
			game.Talk(World.EVENT_TALK_SHOP_R);
			game.Read();
			Assert.Equal(new[] { "Craft weapons", "Craft Drones", "Nothing" }, game.Options);
			game.Choose("Craft weapons");
			Assert.IsType<CraftTable>(game.Top);
			// The first recipe is the basic cannon. With no money the craft is refused for money
			// before resources are checked; with 200 it is refused for resources.
			game.Press("Cross");
			game.Choose("Craft");
			Assert.Equal("Not enough money, human.", game.Text);
			game.Read();
			game.world.player_money = 200;
			game.Press("Cross");
			game.Choose("Craft");
			Assert.Equal("Not enough resources, human.", game.Text);
			game.Read();
			game.world.addToInventory(game.world.all[World.ITEM_SCRAP_METAL].dupe(12));
			game.world.addToInventory(game.world.all[World.ITEM_WEAPON_PARTS].dupe(4));
			game.world.addToInventory(game.world.all[World.ITEM_LOADING_MECHANISM].dupe(2));
			game.Press("Cross");
			// Details lists each part's need and, in brackets, how many are held.
			game.Choose("Details");
			Assert.Equal("craft requirements,\nSCRAP METAL x 10  (12)\nweapon parts x 4  (4)\nloading tube x 2  (2)", game.Text);
			game.Press("Cross");
			game.Press("Cross");
			// Crafting takes 150 of the 200 money, 10 of the 12 scrap, all 4 parts and both tubes.
			// Parts spent down to zero leave the inventory, so Item returns null.
			game.Choose("Craft");
			Assert.Equal("You made the 'BASIC CANNON'.", game.Text);
			Assert.Equal(50, game.world.player_money);
			Assert.Equal(2, game.world.getNumberOfInInventory(World.ITEM_SCRAP_METAL));
			Assert.Null(game.Item(World.ITEM_WEAPON_PARTS));
			Assert.Equal(1, game.world.getNumberOfInInventory(World.ITEM_BASIC_CANNON));
		}

		[Fact]
		public void AWordWiderThanItsBoxKeepsALineOfItsOwn()
		{
			using Game game = Game.InStation(2);
			string word = "SUPERCALIFRAGILISTICEXPIALIDOCIOUSBLASTER";
			game.Talk(World.EVENT_TALK_SHOP_R);
			game.Read();
			game.Choose("Craft weapons");
			// The first recipe, its description and its first part are renamed to a word with no
			// spaces. The details must still show that word whole, followed by its count.
			World.InventoryItem recipe = game.world.crafts[0];
			recipe.name = word;
			recipe.description = word + " " + word;
			recipe.toCraft[0].name = word;
			game.world.player_money = 200;
			foreach (World.InventoryItem part in recipe.toCraft)
				game.world.addToInventory(game.world.all[part.id].dupe(part.count));
			game.Play("");
			game.Press("Cross");
			game.Choose("Details");
			Assert.StartsWith("craft requirements,\n" + word + " x 10", game.Text);
			game.Press("Cross");
			game.Press("Cross");
			game.Choose("Craft");
			Assert.Equal("You made the '" + word + "'.", game.Text);
			game.Read();
			// After the result box is read, the craft table is back on top.
			Assert.IsType<CraftTable>(game.Top);
		}

		[Fact]
		public void BazExplainsEachTopic()
		{
			using Game game = Game.InStation(0);
			game.Talk(World.EVENT_TALK_PERSON_E);
			game.Read();
			string[] topics = { "Items", "Weapons", "Drones", "Shopping", "Crafting", "Fighting", "Megaships" };
			// The first seven options are the topics, and after each answer one Read brings the
			// list back.
			Assert.Equal(topics, game.Options[0..7]);
			foreach (string topic in topics)
			{
				game.Choose(topic);
				Assert.Equal("Baz", game.Speaker);
				game.Read();
			}
			game.Choose("Nothing...");
			Assert.Equal(0, game.StackSize);
		}

		[Fact]
		public void YourDoorSavesAndRestsAndTheTitleLoads()
		{
			try
			{
				using (Game game = Game.InStation(3))
				{
					game.world.player_money = 1234;
					game.world.missionLog[2] = true;
					game.world.addToInventory(game.world.all[World.ITEM_BASIC_CANNON].dupe());
					game.world.addToInventory(game.world.all[World.ITEM_TITANIUM].dupe(7));
					// Only the cannon is marked as equipped, so the load can be checked for
					// keeping the flag item by item.
					game.world.inventory[0].equiped = true;
					game.Talk(World.EVENT_YOUR_DOOR);
					Assert.Equal("Door", game.Speaker);
					game.Read();
					Assert.Equal(new[] { "Save", "Rest", "Nothing" }, game.Options);
					game.Choose("Rest");
					Assert.Equal("You are now well rested.", game.Text);
					game.Read();
					game.Talk(World.EVENT_YOUR_DOOR);
					game.Read();
					game.Choose("Save");
					Assert.Equal("Saved.", game.Text);
					Assert.True(File.Exists(Game.SAVE));
				}
				// A fresh title game loads the save and must restore the station state, scene,
				// money, mission flag and both items with their counts and equip flags.
				using (Game game = Game.Title())
				{
					game.Choose("Load Game");
					Assert.Equal(World.STATE_GAME_STATION, game.world.state);
					Assert.Equal(3, game.world.scene);
					Assert.Equal(1234, game.world.player_money);
					Assert.True(game.world.missionLog[2]);
					Assert.Equal(2, game.world.inventory.Count);
					Assert.True(game.Item(World.ITEM_BASIC_CANNON).equiped);
					Assert.Equal(7, game.Item(World.ITEM_TITANIUM).count);
					Assert.False(game.Item(World.ITEM_TITANIUM).equiped);
				}
			}
			finally
			{
				// Deleting in finally removes the save even when an assert above fails.
				File.Delete(Game.SAVE);
			}
		}

		[Fact]
		public void LoadingAMissingOrCorruptSaveSaysOops()
		{
			try
			{
				// With no save file, loading shows an Oops box and stays on the menu.
				File.Delete(Game.SAVE);
				using Game game = Game.Title();
				game.Choose("Load Game");
				Assert.Equal("Oops...", game.Speaker);
				Assert.Equal(World.STATE_MENU, game.world.state);
				game.Read();
				// A two-byte file is written as a corrupt save; loading it also gives Oops, and
				// the file is deleted.
				File.WriteAllBytes(Game.SAVE, new byte[] { 3, 0 });
				game.Choose("Load Game");
				Assert.Equal("Oops...", game.Speaker);
				Assert.False(File.Exists(Game.SAVE));
			}
			finally
			{
				File.Delete(Game.SAVE);
			}
		}
	}
}
