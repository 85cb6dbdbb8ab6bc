/*
 * Runs the whole game as one endless frame loop. It loads the sprite sheet, music, sounds and four
 * tile maps, hands them to one shared World, and then each frame reads the gamepad, advances
 * counters, and draws and updates whichever branch world.state selects. The local timer counts
 * frames since the last state change and drives scrolling, blinking and timed transitions. A state
 * change usually fades to black, sets the new state and sets world.fadefrom; the next state's
 * branch then fades back in once and clears the flag. UIContainer holds a stack of menus and text
 * boxes, and while it is non-empty the station and shooter branches hand input to it instead of
 * the player.
 */
using System;
using System.Collections.Generic;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Input;

using EntityEngine;
using GameBoyEngine;

namespace OUTER_RIM
{
    public class AppMain
    {
		/// <summary>
		/// The one game state that every branch reads and changes; it is also passed to menus,
		/// entities and UI boxes so they can switch state, edit lists and set flags.
		/// </summary>
		private static EntityEngine.World world;
        public static void Main (string[] args)
        {
            ConsoleCore console = new GameBoyEngine.ConsoleCore();
			console.loadSprites("/Application/Resources/sprites.png", 128, 128);
			console.loadMusic();
			
			TiledMax.Map your_station = TiledMax.Map.Open("/Application/Resources/station.tmx");
			TiledMax.Map space_backdrop = TiledMax.Map.Open("/Application/Resources/space.tmx");
			TiledMax.Map heads_plates = TiledMax.Map.Open("/Application/Resources/heads.tmx");
			TiledMax.Map intro_plates = TiledMax.Map.Open("/Application/Resources/plates.tmx");
			
			world = new EntityEngine.World();
			world.console = console;
			world.station = your_station;
			world.space = space_backdrop;
			world.heads = heads_plates;
			world.plates = intro_plates;
			
			// timer counts frames since the last transition and is reset to 0 by most state
			// changes; animTimer cycles 0..7; f grows by 0.05 per frame and is copied into
			// world.f.
			int timer = 0;
			int animTimer = 0;
			float f = 1;
			console.setWindowOff();
			console.loadSounds();
            while (true)
            {
				// Start uses Press, which fires on one frame only, so holding it does not reopen
				// menus or skip several screens; the other buttons use Down and stay true while
				// held, and square is also true while R is held.
				bool start = Input2.GamePad0.Start.Press;
				
				bool up = Input2.GamePad0.Up.Down;
				bool down = Input2.GamePad0.Down.Down;
				
				bool cross = Input2.GamePad0.Cross.Down;
				bool square = Input2.GamePad0.Square.Down || Input2.GamePad0.R.Down;
				bool select = Input2.GamePad0.Select.Down;
				
				
				console.frameStart();
				timer++;
				
				f += 0.05f;
				world.floater += 0.1f;
				world.f = f;
				// True when timer % 10 is 6, 7, 8 or 9, so it is on for 4 frames and off for 6;
				// branches use it for blinking and for enemy spawning.
				bool af = (timer % 10 > 5);
				
				animTimer++;
				if(animTimer >= 8)
					animTimer = 0;
				
				// Turns animTimer into a triangle wave: animTimer 0..7 gives 0, 1, 2, 3, 4, 3, 2,
				// 1.
				int xoffset;
				if(animTimer >= 4)
					xoffset = (animTimer - 8)*-1;
				else
					xoffset = animTimer;
				
				switch(world.state)
				{
					case World.STATE_BOOT:
					{
						// Layer 7 slides down one pixel per frame from y = -64 to y = -8, stopping
						// when timer reaches 56; the sound plays at 56 and the splash starts 16
						// frames later, at timer 72.
						world.plates.rawdraw(0, -64 + System.Math.Min(timer,56), 7, console, 0,0,40,40);
						if(timer == 56)
						{
							console.playSelect();
						}
						if(timer >= 56+16)
						{
							console.fadeToBlack();
							world.state = World.STATE_SPLASH;
							world.fadefrom=true;
							timer = 0;
							console.playTitleMusic();
						}
						break;
					}
					case World.STATE_SPLASH:
					{
						// Two copies of layer 2 placed 160 pixels apart scroll right and wrap
						// every 160 frames, e.g. timer 10 draws them at x = 10 and x = -150. Layer
						// 4 slides in from the right while bobbing up to 4 pixels via the sine,
						// and layer 5 slides in from the left.
						intro_plates.rawdraw(timer % 160, 0, 2, console, 0,0,40,40);
						intro_plates.rawdraw(timer % 160 - 160, 0, 2, console, 0,0,40,40);
						intro_plates.rawdraw(0, 0, 3, console, 0,0,40,40);
						intro_plates.rawdraw(160 - System.Math.Min(160, timer), (int)(System.Math.Sin(timer/10f) * 4),  4, console, 0,0,40,40);
						intro_plates.rawdraw(-160 + System.Math.Min(160, timer), 0,  5, console, 0,0,40,40);
						if(start)
						{
							world.console.playSelect();
							// flush empties any UI still on the stack, so only the New Game / Load
							// Game list is shown.
							UIContainer.getContainer().flush();
							world.state = World.STATE_MENU;
							OptionsList list = new OptionsList(world, false);
							list.AddOption("New Game", World.EVENT_NEW_GAME, CommandHandler.NULL);
							list.AddOption("Load Game", World.EVENT_LOAD, CommandHandler.NULL);
							UIContainer.getContainer().push(list);
						}
						if(world.fadefrom)
						{
							console.fadeFromBlack();
							world.fadefrom = false;
						}
						break;
					}
					case World.STATE_GAME_INTRO:
					{
						
						// On frames where timer % 100 is 0 or 1, layers 14 and 15 are forced
						// regardless of introPart, giving a two-frame flicker every 100 frames.
						if(timer % 100 == 0)
							intro_plates.rawdraw(0, 0, 14, console, 0,0,40,40);
						else if(timer % 100 == 1)
							intro_plates.rawdraw(0, 0, 15, console, 0,0,40,40);
						else
						switch(world.introPart)
						{
						// Parts 0 and 5 alternate layers 14 and 15 using af; parts 1 to 4 each
						// show one fixed layer.
						case 0:
							if(af)
								intro_plates.rawdraw(0, 0, 14, console, 0,0,40,40);
							else
								intro_plates.rawdraw(0, 0, 15, console, 0,0,40,40);
							break;
						case 1:
							intro_plates.rawdraw(0, 0, 10, console, 0,0,40,40);
							break;
						case 2:
							intro_plates.rawdraw(0, 0, 11, console, 0,0,40,40);
							break;
						case 3:
							intro_plates.rawdraw(0, 0, 12, console, 0,0,40,40);
							break;
						case 4:
							intro_plates.rawdraw(0, 0, 13, console, 0,0,40,40);
							break;
						case 5:
							if(af)
								intro_plates.rawdraw(0, 0, 14, console, 0,0,40,40);
							else
								intro_plates.rawdraw(0, 0, 15, console, 0,0,40,40);
							break;
						}
						
						UIContainer.getContainer().draw(world);
						
						if(world.fadefrom)
						{
							world.fadefrom = false;
							console.fadeFromBlack();
						}
						
						UIContainer.getContainer().update(world);
						// Start skips the intro: the UI is flushed first so no intro text stays on
						// the stack once the game begins.
						if(Input2.GamePad0.Start.Press)
						{
							UIContainer.getContainer().flush();
							world.handle(World.EVENT_BEGIN_GAME,-1, world);
						}
						break;
					}
					case World.STATE_MENU:
					{
						// The menu draws the same background as the splash; timer is not reset
						// when the splash opens the menu, so scrolling and slide-ins continue
						// without a jump.
						intro_plates.rawdraw(timer % 160, 0, 2, console, 0,0,40,40);
						intro_plates.rawdraw(timer % 160 - 160, 0, 2, console, 0,0,40,40);
						intro_plates.rawdraw(0, 0, 3, console, 0,0,40,40);
						intro_plates.rawdraw(160 - System.Math.Min(160, timer), (int)(System.Math.Sin(timer/10f) * 4),  4, console, 0,0,40,40);
						intro_plates.rawdraw(-160 + System.Math.Min(160, timer), 0,  5, console, 0,0,40,40);
						
						UIContainer.getContainer().update(world);
						UIContainer.getContainer().draw(world);
						break;
					}
					case World.STATE_GAME_WIN:
					{
						// Same two-frame flicker every 100 frames as the intro, otherwise layer 23
						// is shown.
						if(timer % 100 == 0)
							intro_plates.rawdraw(0, 0, 14, console, 0,0,40,40);
						else
						if(timer % 100 == 1)
							intro_plates.rawdraw(0, 0, 15, console, 0,0,40,40);
						else
							intro_plates.rawdraw(0, 0, 23, console, 0,0,40,40);
						if(world.fadefrom)
						{
							console.fadeFromBlack();
							world.fadefrom = false;
						}
						
						UIContainer.getContainer().update(world);
						UIContainer.getContainer().draw(world);
						break;
					}
					case World.STATE_GAME_LEAVE_STATION:
					{
						intro_plates.rawdraw(timer % 160, 0, 2, console, 0,0,40,40);
						intro_plates.rawdraw(timer % 160 - 160, 0, 2, console, 0,0,40,40);
						intro_plates.rawdraw(0, 0, 8, console, 0,0,40,40);
						
						UIContainer.getContainer().update(world);
						UIContainer.getContainer().draw(world);
						
						// The ship moves 0.5 pixels per frame up to x = 100, then flashes and
						// moves 1 pixel per frame; past x = 120, layer 17 is drawn before the ship
						// and so sits under it.
						if(world.player_ship.x < 100)
							world.player_ship.x += 0.5f;
						else
						{
							world.player_ship.flash = true;
							world.player_ship.x += 1.0f;
						}
						
						if(world.player_ship.x > 120)
							intro_plates.rawdraw(0, 0, 17, console, 0,0,40,40);
						world.player_ship.draw(world);
						if(world.fadefrom)
						{
							world.fadefrom = false;
							console.fadeFromBlack();
							console.playLaunchMusic();
						}
						// Past x = 180 the shooter begins with the ship reset to (80, 80);
						// starting from x = 100 this takes about 81 frames.
						if(world.player_ship.x > 100+80)
						{
							console.fadeToBlack();
							world.state = World.STATE_GAME_SHOOTER;
							world.fadefrom = true;
							timer = 0;
							world.player_ship.x = 80;
							world.player_ship.y = 80;
							// The shooter track is random in 0..4 with no mission, otherwise
							// (missionID - FIRST_MISSION) % 5, so missions cycle through five
							// tracks, e.g. FIRST_MISSION + 7 plays track 2.
							if(world.missionID == World.NO_MISSION)
								console.playShooterMusic(world.r.Next(5));
							else
								console.playShooterMusic((world.missionID-World.FIRST_MISSION)%5);
						}
						break;
					}
					case World.STATE_GAME_ARRIVE_STATION:
					{
						intro_plates.rawdraw(timer % 160, 0, 2, console, 0,0,40,40);
						intro_plates.rawdraw(timer % 160 - 160, 0, 2, console, 0,0,40,40);
						intro_plates.rawdraw(0, 0, 6, console, 0,0,40,40);
						// The ship moves one pixel per frame; past x = 100 the station state
						// starts with the man placed at a fixed spot.
						world.player_ship.x += 1;
						world.player_ship.draw(world);
						if(world.fadefrom)
						{
							world.fadefrom = false;
							console.fadeFromBlack();
							console.playLaunchMusic();
						}
						if(world.player_ship.x > 100)
						{
							console.fadeToBlack();
							world.state = World.STATE_GAME_STATION;
							world.fadefrom = true;
							world.player_man.x = 464;
							world.player_man.y = 720;
							timer = 0;
							console.playStationMusic();
						}
						break;
					}
					case World.STATE_GAME_OVER:
					{
						// The game over screen waits for Start, then returns to the splash with
						// title music.
						if(world.fadefrom)
						{
							world.fadefrom = false;
							console.fadeFromBlack();
						}
						if(start)
						{
							console.playSelect();
							console.fadeToBlack();
							world.state = World.STATE_SPLASH;
							world.fadefrom = true;
							timer = 0;
							console.playTitleMusic();
						}
						break;
					}
					case World.STATE_GAME_STATION:
						// The camera keeps player_man at the centre of the screen, and dividing by
						// 8 gives the first tile column and row to draw. If console.width were
						// 160, x = 464 would give xstart 384 and tile column 48. Integer division
						// truncates toward zero for negative starts.
						int xstart = (int)world.player_man.x - console.width/2;
						int ystart = (int)world.player_man.y - console.height/2;

						world.xoffset = xstart;
						world.yoffset = ystart;
						int tilexstart = xstart / 8;
						int tileystart = ystart / 8;
					 	// Layers 0 to 3 are drawn in order over the same 21 by 20 tile window, so
					 	// later layers appear on top.
					 	your_station.rawdraw(
					 		-(xstart), -(ystart),
					 		0, console,
							tilexstart, tileystart,
							tilexstart + 21, tileystart + 20);
					 	your_station.rawdraw(
					 		-(xstart), -(ystart),
							1, console,
							tilexstart, tileystart,
							tilexstart + 21, tileystart + 20);
					 	your_station.rawdraw(
					 		-(xstart), -(ystart),
							2, console,
							tilexstart, tileystart,
							tilexstart + 21, tileystart + 20);
					 	your_station.rawdraw(
					 		-(xstart), -(ystart),
							3, console,
							tilexstart, tileystart,
							tilexstart + 21, tileystart + 20);

						
						// Layers 4 and 5 alternate with af, so the tiles on them animate.
						if(af)
						 	your_station.rawdraw(
						 		-(xstart), -(ystart),
						 		4, console,
						 		tilexstart, tileystart,
						 		tilexstart + 21, tileystart + 20);
						else
						 	your_station.rawdraw(
						 		-(xstart), -(ystart),
						 		5, console,
						 		tilexstart, tileystart,
						 		tilexstart + 21, tileystart + 20);

						// The pause menu opens only when no UI is open, so repeated Start presses
						// do not stack menus.
						if(Input2.GamePad0.Start.Press && UIContainer.getContainer().getStackSize() == 0)
						{
							OptionsList list = new OptionsList(world);
							list.AddOption("Inventory", World.EVENT_SHOW_INVENTORY, CommandHandler.NULL);
							list.AddOption("MAP", World.EVENT_SHOW_MAP, CommandHandler.NULL);
							list.AddOption("Buttons", World.EVENT_SHOW_BUTTONS, CommandHandler.NULL);
							list.AddOption("Quit game", World.EVENT_QUIT_GAME, CommandHandler.NULL);
							list.AddOption("Return", World.EVENT_SHOW_INVENTORY, 1);
							UIContainer.getContainer().push(list);
						}

						world.player_man.draw(world);

						if(world.state == World.STATE_GAME_STATION && world.fadefrom)
						{
							world.fadefrom = false;
							console.fadeFromBlack();
						}

						// The man is frozen whenever any UI is on the stack.
						if(UIContainer.getContainer().getStackSize() > 0)
						{
							world.player_man.freeze = true;
							console.flush();
						}
						// update reports whether the UI used this frame; only when it did not does
						// the man get to act, so input never drives both.
						bool update = UIContainer.getContainer().update(world);
						if(!update)
						{
							world.player_man.behave(world, null);
						}
						UIContainer.getContainer().draw(world);

						break;
					case World.STATE_GAME_SHOOTER:
						// The shooter draws in screen coordinates, so the camera offsets set by
						// the station branch are cleared.
						world.xoffset = 0;
						world.yoffset = 0;
						space_backdrop.rawdraw(
					 		0, 0,
					 		0, console,
							0, 0,
							40, 40);
						world.player_ship.draw(world);

						// Draw order is backdrop, ship, obstacles, collectables, enemies, bullets,
						// then inert entities on top.
						Entity.drawAll(world.obs, world);
						Entity.drawAll(world.collectables, world);
						Entity.drawAll(world.enemy, world);
						Entity.drawAll(world.playerBullets, world);
						Entity.drawAll(world.inert, world);

						// plus and cross.
						world.console.drawSprite(2, 0, 28,
						                   world.player_ship.dammage < 1 ? 8 : 0);
						// Five HUD sprites 8 pixels apart; each one's last argument is 8 while
						// dammage is below its index (1 to 5) and 0 otherwise, e.g. dammage 2
						// gives 0, 0, 8, 8, 8.
						world.console.drawSprite(10, 0, 29,
						                   world.player_ship.dammage < 2 ? 8 : 0);
						world.console.drawSprite(18, 0, 29,
						                   world.player_ship.dammage < 3 ? 8 : 0);
						world.console.drawSprite(26, 0, 29,
						                   world.player_ship.dammage < 4 ? 8 : 0);
						world.console.drawSprite(34, 0, 30,
						                   world.player_ship.dammage < 5 ? 8 : 0);
						
						
						// Entities queued during the last update are merged here, outside
						// updateAll, and the queues cleared so each is added only once.
						world.playerBullets.AddRange(world.toBeAddedToPlayerBullets);
						world.toBeAddedToPlayerBullets.Clear();
						world.enemy.AddRange(world.toBeAddedToEnemy);
						world.toBeAddedToEnemy.Clear();

						// The post-decrement shows the banner while the counter is positive and
						// lowers it every frame. The name is centred in a 56-pixel span starting
						// at x = 96: a 30-pixel name gives awidth 13 and x = 109.
						if(world.lastResourceTimer-- > 0)
						{
							world.drawBox(88, 0, 9, 3);
							int width = world.measureString(world.lastResourceName);
							int awidth = 56 - width;
							awidth /= 2;
							world.drawText(world.lastResourceName, 96+awidth, 8);
						}
						
						if(Input2.GamePad0.Start.Press && UIContainer.getContainer().getStackSize() == 0)
						{
							OptionsList list = new OptionsList(world);
							list.AddOption("Resume", World.EVENT_JUST_POP, -1);
							list.AddOption("Abandon Mission", World.EVENT_ABANDON_MISSION, CommandHandler.NULL);
							list.AddOption("Buttons", World.EVENT_SHOW_BUTTONS, CommandHandler.NULL);
							UIContainer.getContainer().push(list);
						}

						// The game runs only with no UI open; score and movement both grow by
						// movementRate each frame.
						if(UIContainer.getContainer().getStackSize() == 0)
						{
							world.score += world.movementRate;
							world.movement += world.movementRate;
							world.player_ship.behave(world, null);
							Entity.updateAll(world.obs, world);
							Entity.updateAll(world.collectables, world);
							Entity.updateAll(world.enemy, world);
							Entity.updateAll(world.playerBullets, world);
							Entity.updateAll(world.inert, world);
							// A blinking layer 9 shows during the first 60 frames, and for the
							// first 100 frames a gun indicator is drawn above the ship, chosen by
							// which guns are held and shifted 4 more pixels left when both are
							// held.
							if(timer < 60  && af)
							{

								intro_plates.rawdraw(
									0,0,
									9, console,
									0,0,
									40,40);
							}
							if(timer < 100 && !af)
							{
								if(world.hasXGun && !world.hasOGun)
									intro_plates.rawdraw(
									(int)world.player_ship.x-12,(int)world.player_ship.y-32,
									19, console,
									0,0,
									40,40);
								else
								if(world.hasOGun && !world.hasXGun)
									intro_plates.rawdraw(
									(int)world.player_ship.x-12,(int)world.player_ship.y-32,
									20, console,
									0,0,
									40,40);
								else
								if(world.hasOGun && world.hasXGun)
									intro_plates.rawdraw(
									(int)world.player_ship.x-16,(int)world.player_ship.y-32,
									21, console,
									0,0,
									40,40);


							}

							// addEnemy is called on every af frame, i.e. 4 of every 10 frames.
							if(af)
								world.addEnemy();
							// Each 160 units of movement triggers updateMission, and the remainder
							// is kept. When it returns true, continue skips render and frameEnd
							// for this frame.
							if(world.movement > 160)
							{
								world.movement -= 160;

								if(world.updateMission())
									continue;
							}
							if(world.fadefrom)
							{
								world.fadefrom = false;
								console.fadeFromBlack();
							}
							// A crash returns the player to the station, sets crashed and takes a
							// tenth of player_money by integer division: 1234 loses 123 and leaves
							// 1111. The report box is placed 32 pixels above the bottom edge, and
							// the man is placed at a fixed spot.
							if(world.crash)
							{
								console.playFail();
								world.crash = false;
								world.crashed = true;
								console.crazyFadeToBlack();
								world.fadefrom = true;
								world.state = World.STATE_GAME_STATION;

								long cost = world.player_money/10;
								world.player_money -= cost;

								UIContainer.getContainer().push(new NamedTextBox("Mission Report", "The Mission was a failure!\nLost "+cost+"cr.", 0, console.height-32, 18, 4, world));

								world.player_man.x = 560;
								world.player_man.y = 70;
								console.playStationMusic();
							}
						}
						else
						{
							// While UI is open the game is paused: the UI updates and draws, with
							// the console flushed between the two calls.
							UIContainer.getContainer().update(world);
							world.console.flush();
							UIContainer.getContainer().draw(world);
						}

						break;
				}



				
				// Output is presented, then frameEnd gets 33, the same value every frame.
				console.render();
				console.frameEnd(33);
            }
        }
    }
}
