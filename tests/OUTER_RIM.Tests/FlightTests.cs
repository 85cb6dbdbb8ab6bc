/*
 * Tests the shooter through the Game harness: launch, steering, firing, frames of the flight plan,
 * hits, deaths, payment and pause. Each test starts from Game.InStation or Game.InFlight, plays
 * frames of buttons and reads the world's fields and the UI stack. Fields such as invunerable, x
 * or dammage are set between frames to reach a case quickly. Hit places an enemy bullet on the
 * ship for one frame.
 */
using System;
using System.Linq;
using EntityEngine;
using Xunit;

namespace OUTER_RIM.Tests
{
	public class FlightTests
	{
		[Fact]
		public void SallyRefusesToLaunchWithoutAFlightPlan()
		{
			using Game game = Game.InStation(1);
			// A new game has no flight plan set, so Sally answers and the state stays at the
			// station.
			game.Talk(World.EVENT_LEAVE_STATION);
			Assert.Equal("Sally", game.Speaker);
			Assert.StartsWith("You don't have a flight plan", game.Text);
			Assert.Equal(World.STATE_GAME_STATION, game.world.state);
		}

		[Fact]
		public void LaunchFitsTheEquippedWeaponsAndDrones()
		{
			using Game game = Game.InStation(1);
			foreach (int id in new[] { World.ITEM_BASIC_CANNON, World.ITEM_FLAME_CANNON, World.ITEM_DRONE_F_U, World.ITEM_DRONE_U })
				game.world.addToInventory(game.world.all[id].dupe());
			// Only three of the four items are equipped, and the test expects a single drone, the
			// firing one.
			for (int i = 0; i < 3; i++)
				game.world.inventory[i].equiped = true;
			game.world.missionString = "E";
			game.Talk(World.EVENT_LEAVE_STATION);
			Assert.Equal(World.STATE_GAME_LEAVE_STATION, game.world.state);
			game.PlayUntil(() => game.world.state == World.STATE_GAME_SHOOTER, max: 300);
			// The ship launches with five shields and has both gun flags and both gun behaviours.
			Assert.Equal(5, game.world.player_ship.dammage);
			Assert.True(game.world.hasXGun);
			Assert.True(game.world.hasOGun);
			Assert.Contains(game.world.player_ship.mind, b => b is BasicGunBehaviour);
			Assert.Contains(game.world.player_ship.mind, b => b is AutoGunBehaviour);
			Entity drone = Assert.Single(game.world.playerBullets);
			Assert.Contains(drone.mind, b => b is DroneFireBehaviour);
		}

		[Fact]
		public void TheShipFliesWithinTheScreenAndFires()
		{
			using Game game = Game.InFlight("E", World.ITEM_BASIC_CANNON, World.ITEM_FLAME_CANNON, World.ITEM_DRONE_F_U);
			Entity ship = game.world.player_ship;
			Entity drone = game.world.playerBullets.Single();
			// The ship starts at 80, 80, and the drone rides 15 pixels above it after every move.
			Assert.Equal((80f, 80f), (ship.x, ship.y));
			Assert.Equal((ship.x, ship.y - 15), (drone.x, drone.y));
			// The firing drone shoots once every 21 frames.
			game.PlayUntil(() => game.world.playerBullets.Count > 1, max: 21);
			game.Play("Up");
			// One frame of Up moves the ship 2.5 pixels, so 80 becomes 77.5.
			Assert.Equal(77.5f, ship.y);
			Assert.Equal((ship.x, ship.y - 15), (drone.x, drone.y));
			// When a direction is held long enough, the ship stops at the edges: x 0 on the left,
			// x 160 on the right and y 145 at the bottom.
			game.Play("Left", 40);
			Assert.Equal(0, ship.x);
			game.Play("Down Right", 70);
			Assert.Equal(160, ship.x);
			Assert.Equal(145, ship.y);

			game.Play("Left Up", 32);
			// Holding Cross counts as one press, because presses come from ButtonsDown, so three
			// frames of Cross fire a single bullet of power 2.
			game.Play("Cross");
			game.Play("Cross", 2);
			Assert.Equal(1, game.world.playerBullets.Count(b => b.dammage == 2));
			// The flame cannon fires every 7 frames while Circle is held.
			game.Play("Circle", 15);
			// Fifteen frames of Circle fire two flame shots of power 1.
			Assert.Equal(2, game.world.playerBullets.Count(b => b.dammage == 1));
		}

		[Fact]
		public void ThePlanBringsFramesAndEnemiesThatDieUnderFire()
		{
			using Game game = Game.InFlight("SPE", World.ITEM_BASIC_CANNON);
			Entity ship = game.world.player_ship;
			// With 10000 frames of safety, walls and enemy fire cannot end the flight while frames
			// pass.
			ship.invunerable = 10000;
			game.PlayUntil(() => game.world.obs.Count == 1, max: 70);
			// The first frame of the plan is of type 0 to 7 and enters at x 160. When the second,
			// of type 13 to 17, arrives, the first has scrolled to x 0.
			Assert.InRange(game.world.currentFrameType, 0, 7);
			Assert.Equal(160, game.world.obs[0].x);
			game.PlayUntil(() => game.world.enemy.Count > 0, max: 100);
			game.PlayUntil(() => game.world.obs.Count == 2, max: 160);
			Assert.InRange(game.world.currentFrameType, 13, 17);
			Assert.Equal(0, game.world.obs[0].x);

			// The enemy has 4 hit points and basic bullets have power 2, so it takes two hits. It
			// is held 40 pixels ahead, and Cross alternates with empty frames so that each Cross
			// is a new press.
			Entity enemy = game.world.enemy.First(e => e.mind[0] is EnemyMovementBehaviour);
			enemy.dammage = 4;
			// Clearing inert first means any entity with tiley 27 found afterwards comes from this
			// death.
			game.world.inert.Clear();
			for (int i = 0; i < 20 && game.world.enemy.Contains(enemy); i++)
			{
				(enemy.x, enemy.y) = (ship.x + 40, ship.y);
				game.Play(i % 2 == 0 ? "Cross" : "");
			}
			Assert.True(enemy.dead);
			Assert.DoesNotContain(enemy, game.world.enemy);
			Assert.Contains(game.world.inert, e => e.tiley == 27);
		}

		/// <summary>
		/// Plays a frame with an enemy bullet on the ship.
		/// </summary>
		private static void Hit(Game game)
		{
			// A 5 by 5 box on the ship's centre overlaps the ship's box.
			Entity bullet = new Entity(5, 5);
			bullet.addBehaviour(new KillsPlayerBehaviour());
			(bullet.x, bullet.y) = (game.world.player_ship.x, game.world.player_ship.y);
			game.world.enemy.Add(bullet);
			game.Play("");
		}

		[Fact]
		public void HitsAndWallsCostAShieldThenTheShipIsSafeFor100Frames()
		{
			using Game game = Game.InFlight("SE");
			Entity ship = game.world.player_ship;
			Hit(game);
			// A hit costs one of the five shields and removes the bullet from the enemy list. One
			// frame later, the 100 frames of safety have counted down to 99.
			Assert.Equal(4, ship.dammage);
			Assert.Empty(game.world.enemy);
			game.Play("");
			Assert.Equal(99, ship.invunerable);

			// Flying along the top wall of the frame.
			game.Play("Up", 32);
			// Thirty-two frames of Up at 2.5 take y from 80 to 0. The wall costs nothing until
			// safety runs out, then costs a shield within 100 frames.
			game.PlayUntil(() => ship.invunerable == 0, "Up");
			Assert.Equal(4, ship.dammage);
			game.PlayUntil(() => ship.dammage == 3, "Up", max: 100);
			Assert.Equal(0, ship.y);
		}

		[Fact]
		public void TheLastShieldIsRestoredOrTheShipCrashesLosingATenth()
		{
			using Game game = Game.InFlight("E");
			Entity ship = game.world.player_ship;
			game.world.addToInventory(game.world.all[World.ITEM_SHIELD_RESTORE].dupe());
			game.world.player_money = 1234;
			ship.dammage = 1;
			Hit(game);
			// Losing the last shield while holding a shield restore spends the item and refills
			// the ship to five shields.
			Assert.Equal(5, ship.dammage);
			Assert.Null(game.Item(World.ITEM_SHIELD_RESTORE));

			// Without the item, the crash returns the man to the station at 560, 70 and costs 123
			// of 1234, a tenth.
			ship.dammage = 1;
			ship.invunerable = 0;
			Hit(game);
			game.Settle();
			Assert.Equal(World.STATE_GAME_STATION, game.world.state);
			Assert.Equal("Mission Report", game.Speaker);
			Assert.Equal("The Mission was a failure!\nLost 123cr.", game.Text);
			Assert.Equal(1111, game.world.player_money);
			Assert.Equal((560f, 70f), (game.world.player_man.x, game.world.player_man.y));
		}

		[Fact]
		public void ACollectedResourceGoesIntoTheInventoryAndIsNamed()
		{
			using Game game = Game.InFlight("E");
			// A seeded Random gives the same resource on every run. Spawned on the ship, the
			// resource is collected on the next frame, and one frame later its name timer reads
			// 59.
			game.world.r = new Random(1);
			game.world.spawnResourceFrom(game.world.player_ship);
			game.Play("");
			World.InventoryItem item = Assert.Single(game.world.inventory);
			Assert.Equal(item.name, game.world.lastResourceName);
			Assert.Empty(game.world.inert);
			game.Play("");
			Assert.Equal(59, game.world.lastResourceTimer);
		}

		[Fact]
		public void AMissionFlownToItsEndPaysAndMovesTheStoryOn()
		{
			using Game game = Game.InFlight("E");
			game.world.missionID = 11;
			game.world.credsForMission = 11;
			game.world.player_money = 100;
			game.PlayUntil(() => game.world.state == World.STATE_GAME_ARRIVE_STATION, max: 230);
			game.Settle();
			Assert.Null(game.world.missionString);
			// The fee of 11 is added to 100. On arrival, the plan is cleared, the scene steps from
			// 1 to 2 and the mission is reset.
			Assert.Equal(111, game.world.player_money);
			Assert.True(game.world.missionLog[0]);
			Assert.Equal(2, game.world.scene);
			Assert.Equal(World.NO_MISSION, game.world.missionID);
			game.PlayUntil(() => game.world.state == World.STATE_GAME_STATION, max: 250);
			game.Settle();
			Assert.Equal("Mission Report", game.Speaker);
			Assert.StartsWith("This mission has been a success!\nEarned 11cr", game.Text);
			Assert.Equal((464f, 720f), (game.world.player_man.x, game.world.player_man.y));
		}

		[Fact]
		public void AMissionWaitsForTheLastEnemy()
		{
			using Game game = Game.InFlight("E");
			Entity enemy = new Entity(16, 16);
			(enemy.x, enemy.y) = (100, 20);
			game.world.enemy.Add(enemy);
			// An enemy with no behaviours never leaves, so 230 frames pass without arrival until
			// the list is cleared.
			game.Play("", 230);
			Assert.Equal(World.STATE_GAME_SHOOTER, game.world.state);
			game.world.enemy.Clear();
			game.PlayUntil(() => game.world.state == World.STATE_GAME_ARRIVE_STATION, max: 160);
		}

		[Fact]
		public void AMegashipLosesArmourThenGunsThenSinksLeavingMegaItems()
		{
			using Game game = Game.InFlight("0E", World.ITEM_BASIC_CANNON);
			Entity ship = game.world.player_ship;
			// Plan 0 opens with the Alien's box, and once it is read, the megaship is the only
			// enemy.
			game.PlayUntil(() => game.StackSize == 1, max: 70);
			Assert.Equal("Alien", game.Speaker);
			game.Read();
			game.Play("");
			Entity mega = Assert.Single(game.world.enemy);
			Assert.IsType<MegaShipBehaviour>(mega.mind[0]);
			TiledMax.Map map = game.world.megaship;
			ship.invunerable = 100000;
			// It comes in from the right half a pixel a frame.
			mega.x = 60;
			// Rows 7 to 10 are each shot from 20 pixels left of the hull at the row's middle, row
			// * 8 + 4. The armour is layer 2, column 2, and the gun is layer 3, column 3.
			for (int row = 7; row <= 10; row++)
			{
				// Fired from in front, bullets wear the armour down before they reach the gun behind.
				for (int i = 0; i < 40 && map.getTileId(3, row, 3) != 0; i++)
				{
					(ship.x, ship.y) = (mega.x - 20, mega.y + row * 8 + 4);
					game.Play(i % 2 == 0 ? "Cross" : "");
					if (map.getTileId(3, row, 3) != 0 && row < 10)
						Assert.False(mega.dead);
					if (i < 5)
						Assert.NotEqual(0, map.getTileId(2, row, 2));
				}
				Assert.Equal(0, map.getTileId(2, row, 2));
				Assert.Equal(0, map.getTileId(3, row, 3));
			}
			// Once all four guns are gone, one more frame kills the megaship and drops a resource,
			// and it then sinks below y 144 and leaves the enemy list.
			game.Play("");
			Assert.True(mega.dead);
			Assert.Contains(game.world.inert, e => e.mind.Any(b => b is ResourceBehaviour));
			game.PlayUntil(() => !game.world.enemy.Contains(mega), max: 250);
			Assert.True(mega.y > 144);
		}

		[Fact]
		public void PauseInFlightStopsEverythingAndAbandonsLosingATenth()
		{
			using Game game = Game.InFlight("E");
			Entity ship = game.world.player_ship;
			game.world.player_money = 1234;
			game.Press("Start");
			Assert.Equal(new[] { "Resume", "Abandon Mission", "Buttons" }, game.Options);
			// While paused, the movement counter and the ship stay still. After Resume, Up moves
			// the ship 2.5 again, and abandoning costs a tenth, like a crash.
			int movement = game.world.movement;
			game.Play("Up", 10);
			Assert.Equal(movement, game.world.movement);
			Assert.Equal(80, ship.y);
			game.Choose("Resume");
			Assert.Equal(0, game.StackSize);
			game.Play("Up");
			Assert.Equal(77.5f, ship.y);
			game.Press("Start");
			game.Choose("Abandon Mission");
			Assert.Equal(World.STATE_GAME_STATION, game.world.state);
			Assert.Equal("The Mission was Abandonded!\nLost 123cr.", game.Text);
			Assert.Equal(1111, game.world.player_money);
		}
	}
}
