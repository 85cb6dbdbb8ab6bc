/*
 * Checks what the trial withholds, where the unlock is offered, and how the store's answers change
 * the game. Each test sets the static ticketValid and purchaseSucceeds flags on
 * InAppPurchaseDialog to pick the store's answer, then checks isFullGame, the permission file and
 * the options shown. The constructor fails if a permission file exists, so every test starts as a
 * trial. xUnit disposes each test's instance afterwards.
 */
using System;
using System.IO;
using System.Linq;
using EntityEngine;
using Sce.PlayStation.Core.Services;
using Xunit;

namespace OUTER_RIM.Tests
{
	/// <summary>
	/// The trial gate and the store. Only these tests' own calls on the store stand-in unlock the
	/// game; each puts the stand-in back and deletes the permission file.
	/// </summary>
	public class TrialTests : IDisposable
	{
		public TrialTests()
		{
			Assert.False(File.Exists(Game.PERMISSION));
		}

		public void Dispose()
		{
			// Both flags are static, so they would carry into later tests if not reset here.
			InAppPurchaseDialog.ticketValid = false;
			InAppPurchaseDialog.purchaseSucceeds = false;
			File.Delete(Game.PERMISSION);
		}

		[Fact]
		public void TheTrialOffersTierOneAndTheUnlockOnly()
		{
			using Game game = Game.InStation(8);
			// Even at scene 8, the trial offers tier one only.
			game.Talk(World.EVENT_TALK_QUEST_U);
			game.Read();
			Assert.Equal(new[] { "Mission Tier 1", "unlock full game...", "back" }, game.Options);
			UIContainer.getContainer().flush();
			game.Talk(World.EVENT_TALK_QUEST_D);
			Assert.StartsWith("Custom Flight Plans are only available in the full game.", game.Text);
			game.Read();
			Assert.Equal(new[] { "Yes please!", "Not right now..." }, game.Options);
			game.Choose("Not right now...");
			Assert.Equal(0, game.StackSize);
		}

		[Fact]
		public void AMissionReportOffersTheUnlockAndTheStoreAnswersUnpaid()
		{
			using Game game = Game.InFlight("E");
			game.world.scene = 3;
			game.world.missionID = 15;
			game.world.credsForMission = 45;
			// Finishing mission 15 at scene 3 moves the game to scene 4 and reports a new tier.
			// The unlock offer waits beneath the report, at Stack[1].
			game.PlayUntil(() => game.world.state == World.STATE_GAME_STATION, max: 500);
			game.Settle();
			Assert.Equal(4, game.world.scene);
			Assert.Contains("NEW MISSION TIER UNLOCKED", game.Text);
			game.Read();
			Assert.StartsWith("Unlock the full game for...", Game.TextOf(game.Stack[1]));
			Assert.Equal(new[] { "Unlock full game", "Continue trial" }, game.Options);
			// With both flags false the store fails, so the game stays a trial and no permission
			// file is written.
			game.Choose("Unlock full game");
			Assert.Equal("Error", game.Speaker);
			Assert.StartsWith("Sorry, I couldn't access the store.", game.Text);
			Assert.False(game.world.isFullGame());
			Assert.False(File.Exists(Game.PERMISSION));
		}

		[Fact]
		public void AValidTicketUnlocksTheFullGameForGood()
		{
			InAppPurchaseDialog.ticketValid = true;
			using (Game game = Game.InStation(5))
			{
				game.Talk(World.EVENT_TALK_QUEST_U);
				game.Read();
				game.Choose("unlock full game...");
				// With a valid ticket, the unlock is treated as an earlier purchase.
				Assert.StartsWith("Oh, you've already bought this game!", game.Text);
				game.Read();
				Assert.Equal("FULL GAME UNLOCKED!!!", game.Text);
				Assert.True(game.world.isFullGame());
			}
			InAppPurchaseDialog.ticketValid = false;
			// The unlock survives into a new game after the ticket turns invalid, and tiers 2 and
			// 3 appear.
			using (Game game = Game.InStation(5))
			{
				Assert.True(game.world.isFullGame());
				game.Talk(World.EVENT_TALK_QUEST_U);
				game.Read();
				Assert.Equal(new[] { "Mission Tier 1", "Mission Tier 2", "Mission Tier 3", "back" }, game.Options);
			}
		}

		[Fact]
		public void APurchaseThatSucceedsUnlocksTheFullGame()
		{
			InAppPurchaseDialog.purchaseSucceeds = true;
			using Game game = Game.InStation(3);
			game.Talk(World.EVENT_TALK_QUEST_D);
			game.Read();
			game.Choose("Yes please!");
			Assert.Contains("Thank you for buying the full game.", game.Text);
			Assert.True(game.world.isFullGame());
			Assert.True(File.Exists(Game.PERMISSION));
		}

		[Fact]
		public void DaveProgramsCustomFlightsInTheFullGame()
		{
			InAppPurchaseDialog.ticketValid = true;
			using Game game = Game.InStation(4);
			game.Talk(World.EVENT_TALK_QUEST_U);
			game.Read();
			// The unlock through Thom comes first, which opens Dave's custom flights.
			game.Choose("unlock full game...");
			UIContainer.getContainer().flush();
			// Each length gives a string of that many letters plus a closing E, drawn from the
			// letters checked below. It sets no mission id and pays fixed credits: 6 letters for
			// 40, 12 for 80, 24 for 120.
			foreach ((string flight, int letters, int credits) in new[] { ("Short flight", 6, 40), ("medium flight", 12, 80), ("long flight", 24, 120) })
			{
				game.Talk(World.EVENT_TALK_QUEST_D);
				game.Read();
				game.Choose(flight);
				Assert.Equal("Dave", game.Speaker);
				Assert.Equal(letters + 1, game.world.missionString.Length);
				Assert.EndsWith("E", game.world.missionString);
				Assert.True(game.world.missionString.All(c => "ESAPCLW".Contains(c)));
				Assert.Equal(World.NO_MISSION, game.world.missionID);
				Assert.Equal(credits, game.world.credsForMission);
				UIContainer.getContainer().flush();
			}
			game.Talk(World.EVENT_TALK_QUEST_D);
			game.Read();
			game.Choose("Explain...");
			Assert.StartsWith("I can create a flight plan for you", game.Text);
			UIContainer.getContainer().flush();
			game.Talk(World.EVENT_TALK_QUEST_D);
			game.Read();
			game.Choose("cancel");
			Assert.StartsWith("Nothing for you today, then?", game.Text);
		}
	}
}
