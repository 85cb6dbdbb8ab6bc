/*
 * Central game state and command hub for a side-scrolling space shooter with a walkable
 * space-station hub. World keeps the story progress, money, inventory, item catalog, shop and
 * crafting lists, the current flight plan and the lists of live and queued entities. UI boxes are
 * given this object as their CommandHandler and call handle with an event code and a value, so
 * menus, dialogue, missions and purchases all route through that one switch. updateMission
 * consumes the flight-plan string one step at a time and calls addOBS and spawnMegaShipNumbered.
 * The constructor must run populateAllItems, then setUpCrafting, then repopulateStores. console,
 * the maps and the station tiles are read by many methods but are never assigned here, so they
 * must be set before those methods are used.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;
using OUTER_RIM;
using GameBoyEngine;
using Sce.PlayStation.Core.Services;

namespace EntityEngine
{
	/// <summary>
	/// All fields are public and are shared with the renderers, behaviours, UI boxes and save code
	/// that receive this object. As a CommandHandler, World receives every UI callback in handle: a
	/// box is pushed with a follow-up event code, and that code comes back here when the player
	/// confirms it.
	/// </summary>
	public class World : CommandHandler {
		/// <summary>
		/// Category codes stored in InventoryItem.type. populateAllItems uses 1 for drones and
		/// weapons, 2 for crafting parts and 3 for sellable loot and the shield restore. Type 0 is
		/// never assigned there.
		/// </summary>
		public const int INV_TYPE_CONSUMABLE = 0;
		public const int INV_TYPE_EQUIPMENT = 1;
		public const int INV_TYPE_RESOURCE = 2;
		public const int INV_TYPE_SPECIAL = 3;

		/// <summary>
		/// Values for the state field, which starts at STATE_BOOT. handle and updateMission move it
		/// between station, launch, arrival, intro, splash and win.
		/// </summary>
		public const int STATE_MENU = 0;
		public const int STATE_GAME_INTRO = 1;
		public const int STATE_GAME_STATION = 2;
		public const int STATE_GAME_SHOOTER = 3;
		public const int STATE_GAME_LEAVE_STATION = 4;
		public const int STATE_GAME_ARRIVE_STATION = 5;
		public const int STATE_GAME_OVER = 6;
		public const int STATE_BOOT = 7;
		public const int STATE_SPLASH = 8;
		public const int STATE_GAME_WIN = 9;

		/// <summary>
		/// Event codes dispatched by handle. 0 to 14 are station interactions such as talking,
		/// doors and the machine. 129 to 144 open menus and flight plans, and 200 onward drive the
		/// intro, help, map, win and unlock flows. EVENT_SAVE_YES is accepted but does nothing.
		/// </summary>
		public const int EVENT_LEAVE_STATION = 0;
		public const int EVENT_TALK_ENGINEER = 1;
		public const int EVENT_TALK_SHOP_L = 2;
		public const int EVENT_TALK_SHOP_R = 3;
		public const int EVENT_TALK_CPTN = 4;
		public const int EVENT_TALK_QUEST_U = 5;
		public const int EVENT_TALK_QUEST_D = 6;
		public const int EVENT_TALK_PERSON_A = 7;
		public const int EVENT_TALK_PERSON_B = 8;
		public const int EVENT_TALK_PERSON_C = 9;
		public const int EVENT_TALK_PERSON_D = 10;
		public const int EVENT_TALK_PERSON_E = 11;
		public const int EVENT_USE_DOOR = 12;
		public const int EVENT_YOUR_DOOR = 13;
		public const int EVENT_MACHINE = 14;
		public const int EVENT_SHOW_INVENTORY = 129;
		public const int EVENT_SHOW_SHOP = 130;
		public const int EVENT_SHOW_WC = 131;
		public const int EVENT_SHOW_BS = 132;
		public const int EVENT_NEW_GAME = 133;
		public const int EVENT_LOAD = 134;
		public const int EVENT_SAVE_PROMPT = 135;
		public const int EVENT_SAVE_YES = 136;
		public const int EVENT_SHOW_MISSION_TIERS = 137;
		public const int EVENT_SHOW_MISSIONS = 138;
		public const int EVENT_SHOW_MISSION_DETAILS = 139;
		public const int EVENT_SELECT_MISSION = 140;
		public const int EVENT_CONFIRM_MISSION = 141;
		public const int EVENT_QUIT_GAME = 142;
		public const int EVENT_RANDOM_FLIGHT = 143;
		public const int EVENT_RANDOM_CHOOSE = 144;
		public const int EVENT_INTRO_PAGE1 = 200;
		public const int EVENT_INTRO_PAGE2 = 201;
		public const int EVENT_INTRO_PAGE3 = 202;
		public const int EVENT_INTRO_PAGE4 = 203;
		public const int EVENT_INTRO_PAGE5 = 204;
		public const int EVENT_BEGIN_GAME = 205;
		public const int EVENT_SHOW_CRAFTING = 206;
		public const int EVENT_SHOW_BUTTONS = 207;
		public const int EVENT_JUST_POP = 208;
		public const int EVENT_ABANDON_MISSION = 209;
		public const int EVENT_HELP_MENU = 210;
		public const int EVENT_SHOW_MAP = 211;
		public const int EVENT_BE_AT_STATION = 212;
		public const int EVENT_WIN_GAME = 213;
		public const int EVENT_UNLOCK_GAME = 214;
		public const int EVENT_GAME_UNLOCKED = 215;

		public const int playerLives = 5;

		/// <summary>
		/// missionID holds NO_MISSION during random flight plans, so completing one neither logs a
		/// mission nor advances the story. Story mission ids are 10*tier + entry, so FIRST_MISSION
		/// (11) is tier 1, entry 1, which is row 0 of missions.
		/// </summary>
		public const int NO_MISSION = -1;
		public const int FIRST_MISSION = 11;

		/// <summary>
		/// Item ids double as indices into the 200-slot all[] array. The ranges are not contiguous:
		/// 30 to 50, 56 to 59, 72 to 99 and 121 to 139 stay null. repopulateStores depends on the
		/// drone block being 100 to 120 and the weapon block being 140 to 165.
		/// </summary>
		public const int ITEM_SCRAP_METAL = 0;
		public const int ITEM_SCRAP_PLASTIC = 1;
		public const int ITEM_CIRCUIT_FRAGMENTS = 2;
		public const int ITEM_LOGIC_CELL = 3;
		public const int ITEM_WEAPON_PARTS = 4;
		public const int ITEM_LOADING_MECHANISM = 5;
		public const int ITEM_STEEL_PLATE = 6;
		public const int ITEM_PLASTIC_SHEET = 7;
		public const int ITEM_PROCESSOR = 8;
		public const int ITEM_FPGA = 9;
		public const int ITEM_CANNON = 10;
		public const int ITEM_LONG_SIGHT = 11;
		public const int ITEM_TITANIUM = 12;
		public const int ITEM_NEOCOMPOSIT = 13;
		public const int ITEM_FLIGHT_COMPUTER = 14;
		public const int ITEM_AI_CORE = 15;
		public const int ITEM_BLAST_CHAMBER = 16;
		public const int ITEM_FAST_LOADER = 17;
		public const int ITEM_UNKNOWN_METAL = 18;
		public const int ITEM_UNKNOWN_SYNTHETIC = 19;
		public const int ITEM_UNKNOWN_PROCESSOR = 20;
		public const int ITEM_LIVING_BRAIN = 21;
		public const int ITEM_HYPER_WEAPON = 22;
		public const int ITEM_AUTO_AIM = 23;
		public const int ITEM_ENERGY_CRYSTAL = 24;
		public const int ITEM_FOCUS_LENS = 25;
		public const int ITEM_LASER_REFRACTOR = 26;
		public const int ITEM_MISSILE_HULL = 27;
		public const int ITEM_METAL_RODS = 28;
		public const int ITEM_FUEL_CELL = 29;
		public const int ITEM_MEGA_SHIP_COMPUTER = 51;
		public const int ITEM_MEGA_SHIP_WEAPON = 52;
		public const int ITEM_MEGA_SHIP_AI = 53;
		public const int ITEM_MEGA_SHIP_SHIELDS = 54;
		public const int ITEM_MEGA_SHIP_ARMOR = 55;
		public const int ITEM_MINERALS = 60;
		public const int ITEM_SALVAGE = 61;
		public const int ITEM_CARGO = 62;
		public const int ITEM_SECRETS = 63;
		public const int ITEM_GEMS = 64;
		public const int ITEM_RARE_PLANTS = 65;
		public const int ITEM_GOLD_BARS = 66;
		public const int ITEM_DATA_DISK = 67;
		public const int ITEM_PLATINUM = 68;
		public const int ITEM_PALADIUM = 69;
		public const int ITEM_UNKNOWN_GEMS = 70;
		public const int ITEM_SHIELD_RESTORE = 71;
		public const int ITEM_DRONE_U = 100;
		public const int ITEM_DRONE_D = 101;
		public const int ITEM_DRONE_L = 102;
		public const int ITEM_DRONE_R = 103;
		public const int ITEM_DRONE_LR = 104;
		public const int ITEM_DRONE_UD = 105;
		public const int ITEM_DRONE_O = 106;
		public const int ITEM_DRONE_F_U = 107;
		public const int ITEM_DRONE_F_D = 108;
		public const int ITEM_DRONE_F_L = 109;
		public const int ITEM_DRONE_F_R = 110;
		public const int ITEM_DRONE_F_LR = 111;
		public const int ITEM_DRONE_F_UD = 112;
		public const int ITEM_DRONE_F_O = 113;
		public const int ITEM_DRONE_T_U = 114;
		public const int ITEM_DRONE_T_D = 115;
		public const int ITEM_DRONE_T_L = 116;
		public const int ITEM_DRONE_T_R = 117;
		public const int ITEM_DRONE_T_LR = 118;
		public const int ITEM_DRONE_T_UD = 119;
		public const int ITEM_DRONE_T_O = 120;
		public const int ITEM_BASIC_CANNON = 140;
		public const int ITEM_ENERGY_CANNON = 141;
		public const int ITEM_FLAME_CANNON = 142;
		public const int ITEM_MISSILES = 143;
		public const int ITEM_MICRO_MISSILES = 144;
		public const int ITEM_BLASTER = 145;
		public const int ITEM_HARPOON_GUN = 146;
		public const int ITEM_PRISM_GUN = 147;
		public const int ITEM_VORTEX_CANNON = 148;
		public const int ITEM_WAVE_BEAM = 149;
		public const int ITEM_TWIN_CANNON = 150;
		public const int ITEM_BLADE_BLASTER = 151;
		public const int ITEM_MEGA_CANNON = 152;
		public const int ITEM_BASIC_CANNON_TRIPPLE = 153;
		public const int ITEM_ENERGY_CANNON_TWIN = 154;
		public const int ITEM_FLAME_CANNON_BOMB = 155;
		public const int ITEM_HEAT_MISSILES = 156;
		public const int ITEM_MICRO_SWARM = 157;
		public const int ITEM_V_BLASTER = 158;
		public const int ITEM_HARPOON_REPEATER = 159;
		public const int ITEM_PRISM_BOMB = 160;
		public const int ITEM_VORTEX_REACTOR = 161;
		public const int ITEM_FORCE_BEAM = 162;
		public const int ITEM_QUAD_CANNON = 163;
		public const int ITEM_BLADE_TRIO = 164;
		public const int ITEM_MEGA_ULTRA_CANNON = 165;

		/// <summary>
		/// Starts at 100 on construction but newGame sets it to 0. Mission rewards add to it and
		/// abandoning a mission takes away a tenth.
		/// </summary>
		public long player_money = 100;
		/// <summary>
		/// Story progress. It is compared against Dialogue.SCENE_* constants and also used as a
		/// plain number: it gates shop ranges and mission tiers, scales rewards and enemy strength,
		/// and sets the enemy cap in addEnemy.
		/// </summary>
		public int scene = 0;
		/// <summary>
		/// One flag per story mission, indexed as (tier-1)*5 + (entry-1), which matches the row
		/// order of missions. Completed entries show a trailing " #" in the mission list.
		/// </summary>
		public bool[] missionLog = new bool[30];
		public bool fadefrom = false;
		/// <summary>
		/// crash is raised by playerShipCollision when the shields run out with no restore item
		/// left. crashed makes the engineer give the repair message once and is then cleared.
		/// EVENT_LEAVE_STATION resets both before launch.
		/// </summary>
		public bool crash;
		public bool crashed;

		/// <summary>
		/// Advance in pixels for each glyph index used by measureString and drawText. Indices 0 to
		/// 25 are A to Z, 26 to 31 and 42 to 46 are the mapped punctuation marks, and 32 to 41 are
		/// the digits, each 8 wide. For example "HI" measures 4 + 4 = 8.
		/// </summary>
		private static int[] letterWidths = {4,4,4,4,4,4,4,4,4,4,4,4,6,5,4,4,5,4,4,4,4,4,6,4,4,4,3,4,4,3,6, 8,8,8,8,8,8,8,8,8,8,8,4,4,8,8,8};

		/// <summary>
		/// Type of the most recent obstacle frame spawned by addOBS. -1 is the reset value set at
		/// launch, and while it holds, addEnemy spawns nothing. The value also chooses between
		/// asteroid-field enemies and ship enemies.
		/// </summary>
		public int currentFrameType = -1;
		public int lastSavedScore = -1;
		public long score = 0;

		public float floater;
		
		public float f = 0;
		public int movementRate = 1;
		public int xoffset = 0;
		public int yoffset = 0;
		public int frames = 0;
		public int state = STATE_BOOT;
		public int introPart = 0;

		/// <summary>
		/// Reward for the flight plan currently loaded. It is set when a plan is confirmed and
		/// added to player_money by updateMission on completion.
		/// </summary>
		public int credsForMission = 0;
		public int lastResourceTimer = 0;
		public string lastResourceName = null;

		/// <summary>
		/// Cleared before each launch and set by createEquipment. The cannon-style cases set
		/// hasXGun, and the AutoGun, Homing and Random cases set hasOGun, matching the two fire
		/// buttons described in EVENT_SHOW_BUTTONS.
		/// </summary>
		public bool hasXGun = false;
		public bool hasOGun = false;
		public int movement = 0;

		/// <summary>
		/// Tiled maps. station holds the collision and interaction layers read by isObsStation and
		/// getActiveStation. plates holds the full-screen images drawn while saving and during the
		/// store wait. megaship is reopened from disk on every launch.
		/// </summary>
		public TiledMax.Map station;
		public TiledMax.Map space;
		public TiledMax.Map heads;
		public TiledMax.Map plates;
		public TiledMax.Map megaship;
		public Random r = new Random();

		public ConsoleCore console;

		/// <summary>
		/// Used both for catalog entries in all[] and for the player's inventory stacks. In the
		/// inventory, count is the stack size. Inside a toCraft recipe, count is the quantity
		/// required. val is the buy price used by the shop and by the crafting balance check, and
		/// the constructor always overwrites its 1234 default.
		/// </summary>
		public class InventoryItem {
			public bool equiped = false;
			public int id;
			public int type;
			public int count;
			public string name;
			public string description;
			public int val = 1234;
			
			public List<InventoryItem> toCraft = null;
			
			public InventoryItem(int id, int type, string name, string desc, int val, int count) {
				this.id = id;
				this.type = type;
				this.name = name;
				this.description = desc;
				this.count = count;
				this.val = val;
			}
			
			/// <summary>
			/// Returns a fresh instance with the same id, type, name, description and price but no
			/// toCraft list. The recipe stays on the catalog entry only, and the new instance's
			/// count can change without touching the catalog.
			/// </summary>
			public InventoryItem dupe(int count) {
				return new InventoryItem(id, type, name,description,val,count);
			}
			
			public InventoryItem dupe() {
				return new InventoryItem(id, type, name,description,val,1);
			}
			
			/// <summary>
			/// Creates the recipe list on first use. Items never given a part keep toCraft null,
			/// and repopulateStores relies on that to leave them out of the crafting lists.
			/// </summary>
			public void addToCraftList(InventoryItem item) {
				if(toCraft==null) toCraft = new List<InventoryItem>();
				toCraft.Add(item);
			}
			
			/// <summary>
			/// Requires toCraft to be non-null, so it only suits items with a recipe, which is what
			/// the crafting lists hold. Each required part needs an inventory entry with the same
			/// id and at least the required count. For example, a recipe needing 8 scrap metal
			/// fails against a stack of 7. Money is not checked here.
			/// </summary>
			public bool CanCraftWithInventory(List<InventoryItem> inv) {
				foreach(InventoryItem needed in toCraft) {
					bool gotOne = false;
					foreach(InventoryItem has in inv) {
						if(needed.id == has.id && needed.count<=has.count) {
							gotOne = true;
						}
					}
					if(!gotOne) return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Contact damage for the player ship. A positive invunerable value ignores the hit.
		/// Otherwise the hit costs one shield point out of the 5 set at launch and starts a
		/// 100-step invulnerable window. At 0, one shield restore is consumed and the shields
		/// refill to 5. Without a shield restore, crash is raised.
		/// </summary>
		public void playerShipCollision() {
			if(player_ship.invunerable>0) return;
			console.playHurt();
			player_ship.invunerable = 100;
			player_ship.dammage -= 1;
			if(player_ship.dammage<=0) {
				
				if(getNumberOfInInventory(ITEM_SHIELD_RESTORE)>0) {
					removeFromInventory(all[ITEM_SHIELD_RESTORE]);
					console.playSpeedUp();
					player_ship.dammage = 5;
				} else {
					crash = true;
				}
			}
		}

		public List<InventoryItem> inventory;
		public List<InventoryItem> shop;
		public List<InventoryItem> shop_items;
		public List<InventoryItem> shop_drones;
		public List<InventoryItem> shop_weapons;
		public List<InventoryItem> crafts;
		public List<InventoryItem> crafts_drones;
		public List<InventoryItem> crafts_weapons;

		/// <summary>
		/// Counts inventory stacks flagged as equipped. Each stack counts once whatever its count,
		/// and equip limits the total to four.
		/// </summary>
		public int getEquipCount() {
			int i=0;
			foreach(InventoryItem item in inventory) {
				if(item.equiped) {
					i++;
				}
			}
			return i;
		}

		/// <summary>
		/// Allows at most four equipped stacks. The check counts all equipped stacks, so equipping
		/// a fifth, or re-equipping one that is already equipped while four are set, shows the
		/// message instead.
		/// </summary>
		public void equip(InventoryItem i) {
			if(getEquipCount()<4)
				i.equiped = true;
			else
				UIContainer.getContainer().push(new TextBox("Four items already equiped.", 0, 100,18,3,this));
		}
		public void unequip(InventoryItem i) {
			i.equiped = false;
		}

		/// <summary>
		/// addToInventory keeps one stack per id, so the first match is the whole count. Returns 0
		/// when the id is absent.
		/// </summary>
		public int getNumberOfInInventory(int id) {
			foreach(InventoryItem item in inventory) {
				if(item.id == id) {
					return item.count;
				}
			}
			return 0;
		}

		/// <summary>
		/// Merges into an existing stack with the same id by adding counts. Otherwise the passed
		/// instance itself becomes the stack, so later count changes act on that object.
		/// EVENT_BEGIN_GAME passes a dupe() of the catalog entry for this reason.
		/// </summary>
		public void addToInventory(InventoryItem i) {
			foreach(InventoryItem item in inventory) {
				if(i.id==item.id) {
					item.count+=i.count;
					return;
				}
			}
			inventory.Add(i);
		}

		/// <summary>
		/// Takes one unit from the matching stack and drops the stack when it reaches zero. The
		/// return right after the Remove means the foreach never advances over the changed list. An
		/// id that is absent is a no-op.
		/// </summary>
		public void removeFromInventory(InventoryItem i) {
			foreach(InventoryItem item in inventory) {
				if(i.id==item.id) {
					item.count--;
					if(item.count<=0) inventory.Remove(item);
					return;
				}
			}
		}

		/// <summary>
		/// Same as above but subtracts co. Taking more than the stack holds removes the whole
		/// stack; there is no partial refusal.
		/// </summary>
		public void removeFromInventory(InventoryItem i, int co) {
			foreach(InventoryItem item in inventory) {
				if(i.id==item.id) {
					item.count-=co;
					if(item.count<=0) inventory.Remove(item);
					return;
				}
			}
		}

		/// <summary>
		/// Resets the in-memory progress: no flight plan, player placed at the station start point,
		/// empty inventory, zero money, intro scene and a cleared mission log. The shop lists are
		/// left as they are until repopulateStores runs again, which the shop and craft menus do on
		/// every open.
		/// </summary>
		public void newGame() {
			missionPos = 0;
			missionString = null;
			missionID = NO_MISSION;
			manToCraftPosition();
			inventory = new List<InventoryItem>();
			player_money = 0;
			scene = Dialogue.SCENE_INTRODUCTION;
			for(int i=0;i<missionLog.Length;i++) {
				missionLog[i] = false;
			}
		}

		/// <summary>
		/// Queues for the live lists below. shootBadAt and spawnMegaShipNumbered append to
		/// toBeAddedToEnemy, and the player and drone fire methods append to
		/// toBeAddedToPlayerBullets, instead of touching the live lists directly.
		/// EVENT_LEAVE_STATION clears the enemy and bullet queues together with their live lists.
		/// </summary>
		public List<Entity> toBeAddedToInert = new List<Entity>();
		public List<Entity> toBeAddedTocollectables = new List<Entity>();
		public List<Entity> toBeAddedToPlayerBullets = new List<Entity>();
		public List<Entity> toBeAddedToObs = new List<Entity>();
		public List<Entity> toBeAddedToEnemy = new List<Entity>();

		public Entity player_man;
		public Entity player_ship;

		/// <summary>
		/// Live entity groups. inert holds explosions and resource pickups. obs holds scrolling
		/// obstacle frames. enemy holds ships, enemy shots and megaships. playerBullets holds
		/// player shots and also the orbiting drones that createEquipment adds directly.
		/// </summary>
		public List<Entity> inert = new List<Entity>();
		public List<Entity> collectables = new List<Entity>();
		public List<Entity> playerBullets = new List<Entity>();
		public List<Entity> obs = new List<Entity>();
		public List<Entity> enemy = new List<Entity>();

		/// <summary>
		/// missionString is the flight plan with one character per step. missionPos is the index of
		/// the next step. missionID is a 10*tier+entry code, or NO_MISSION.
		/// </summary>
		public int missionPos = 0;
		public string missionString = null;
		public int missionID = NO_MISSION;

		/// <summary>
		/// Thirty story missions in six tiers of five, each row holding {title, briefing, plan}. In
		/// a plan string, A, S, P, C, L and W spawn an obstacle frame from a range, E is an empty
		/// step, and a digit spawns the megaship with that number. A plan ends once its last step
		/// is used and the enemy list is empty.
		/// </summary>
		private string[,] missions = {
			{"Explore the asteroid belt.", "This is an easy one.\nHead out into the asteroid belt and nose around for a while.\nGrab some resources if you see them.\nThere should be no enemy ships in the area.", "AAAEAAAEAAE"},
			{"Weapons lab raid", "The space weapons lab looks like it will be vunerable while the main fleet is out of the area.\nTake this chance to shoot up some of the remaining defenders.", "WWWEWWWWEWWWWWWWE"},
			{"Abandoned ship", "In area 699 there is a hulk which we think the enemy is using to hide a raiding party.\nGo check it out.", "LLLLELLLLLLELLLLLE"},
			{"Scrap Yard Assault", "There is evidence that the enemy are raiding our scrap yards for vital parts. They need to be reminded that we defend our supplies.\nEven the scrap yard.", "PPPPPPEPPPPPEPPPPPPPE"},
			{"Megaship One", "Intel suggests that the old mining facility could be housing an enemy megaship.\nI wouldn't ask if it wasn't very important but I need you to go and make sure this intel is solid.\nIf this proves too hard try buying a shield restore item from the shop.\nGod save us.", "LLLLLLL0"},
			{"Science station 44", "There are several reports of science station 44 going dark.\nGo check on its status.\nIt's hidden in an asteroid belt so you'll need to watch yourself going in.", "AEAAEACCCWEWWWEWWAWCAWEAAAAE"},
			{"Crusher shutdown", "The crusher facility at sector 890 has become active again.\nGo shut it down for good.", "AACCCCAEACCCCECCCCCCCCAEACCCCCCCCAE"},
			{"Station situation", "A few old space stations have collided forming a large region we can't scan with our sensors.\nThis is the perfect place for the enemy to hide.\nCheck it out.", "ASSSSSSSSSSSCCCSSSSSSSSCSSSSSESSSSSCECSSSSSSAAE"},
			{"Megaship internals", "That megaship you blew away recently has been found adrift.\nWe think there is still activity inside.\nScan the debris and look for a way in.\nDestroy any enemy you find.", "AALELELELELELELELELELELELELLLLLLLLLLLLLLLLLLAAAE"},
			{"Megaship two", "Bad news hombre,\nAnother megaship has been spotted charging up in the area.\nThis one has had more time to ready itself.\nTake care.", "LLALLALLLAAL1"},
			{"mega problems", "An older model of megaship has been spotted in the abandonded crusher facility.\nGet in and sort it out.\nBut watch out...\nThis megaship is hiding in the facility...", "AAAPCPPCCCPPCPCPPCPPCCE0EECPECPPCPEPCPCECPPCPE"},
			{"Science Mess", "One of our biggest science stations has been destroyed by enemy forces.\nThe ship is broken into pieces and adrift in the asteroid belt.\nCheck it for resources.", "AAAWAWAWEAEWAWAWAWEAWAWAWAWAWEAWAWAE"},
			{"high time", "Fly to the space ship graveyard and check out reports that a fleet is amassing there.", "AASSSSSSSSSSSSSESSSSSSSECCCCCCCCCCCECCCECECLLLLLLELLLE"},
			{"slash and burn", "Too many ships have been lost in the asteroid field in sector 112.\nThere may be enemy forces there.\nDo your thing.", "AAAEACCCECAAEAAAACCCAAEAAEAEAACCCAEAE"},
			{"Megaship three", "Time for you to shine again.\nA new megaship has been spotted heading our way.\nPass through the asteroid belt and hit it hard.", "AAAAAAAAAA2"},
			{"cross raid", "Enter the asteroid belt...\nMove through the crusher facility...\nAttack the abandoned mining facility...\nSimple.", "AAAEAAECCCCCCCECECCEAESESSSLLLLLLLAE"},
			{"core attack", "Fly to the heart of the weapons lab in 778 and clear out the enemy.", "AAAWWAWWWWWWWWWEWWWWWAWWWWEWE"},
			{"Scrap assault", "The remainder of the defenders from the battle for sol have been scrapped in sector 1339 and we need that salvage.\nGo make safe the area...", "AAPPPAPPPPEPAPPPEPPPAPPPEPPPEAEPPPPPE"},
			{"Trench strike", "Fly to the lost defense grid in the sol system and enter the alleyway trench.\nThere you must clear out all enemies.", "AEAEAELLLLLLLLLLLLELLLLLLLLALLLLLLLLLLELLLLLLLLLE"},
			{"MegaShip four", "Perhaps you were ready for this...\nA new type of megaship has been detected...\nIts configuration is almost circular and it has six cannons!\nBlow it away...", "AAAEAAAEAAAA3"},
			{"think tank", "Break the perimeter of space station 12 and continue into the science lab.\nBring back all recon data.", "AESSSSSESSEAESSSESSSSSEAAAEAEWWWWEWWWWEWWEWEWEWEWAAE"},
			{"bad science", "Enter the dangerous alleyway between r45 and r49.\nContinue on to the crusher facility.\nClear out any enemy.", "LLLELLLELLLELLLEAEAAEAEAAECCCCECCCCCECCCCECCCCE"},
			{"lunar defence", "Earth's moon has been reduced to rubble.\nFly into the debris and clear out the enemy.\nWatch out for ship debris.", "AAAAAPAAAEAAAAPAAAAAAAEAAAAAAEAAAAAAAPAAEAAAAAPAAE"},
			{"usual brand", "Fighters are inbound for station 8!\nGet to your ship and defend the station...", "SSSLSSWSSSLSASESSSLSSWSSSLSSEASSSLSSWSSSLSSESSSLSSWSSSLSSE"},
			{"megaship five", "MEGASHIP INBOUND ON OUR POSITION!\nIt's small but heavily armored.\nOnly four cannons but they pack a punch.\nTake it out...", "AAASSSAAA4"},
			{"fight back", "It's time to take the fight to the enemy.\nClear out a route to the sol system so our fleet can attack earth!", "CPSCPSCPSCPSCPSCPSCPSCPSCPSPCSPCPSSSSSSSE"},
			{"Assault on sol", "Fly through the moon's rubble and attack the alien facility orbiting earth.\nThere may be a megaship or two in there.\nBe careful...", "AAAWWWWWWAWWWWWWWEWWWWWWWWWWWEWWWWWWWWAAWWWWE"},
			{"battle for earth", "We need to hold our ground now that we have recaptured earth.\nPrepare for inbound forces...", "AAAAAEAALLLLLLLLLLWWWWWWWWWLLLEWLLLLLLLWWWWWWE"},
			{"retalliation", "We've done a great job so far but the remaining alien fleet is inbound for earth.\nHold your ground.", "AAACCSSLLWWWEWEWWAAACCSSLLWWWEWEWWAAACCSSLLWWWEWEWWAAACCSSLLWWWEWEWW"},
			{"megaship six", "The last alien megaship is en route to earth.\nWe have no idea if these reports are correct but...\nSome say it's a new class of megaship...\nIt looks like five class 4 megaships stuck together.\nWatch yourself out there...", "AAEAAAAEAAAA5EEEEEAEEEEEAEEEEEA"}
		};

		/// <summary>
		/// Processes one flight-plan step per call and returns true only on the call that completes
		/// the mission. With steps left, it spawns that step and advances missionPos. With none
		/// left but enemies still alive, it just returns false. With none left and no enemies, it
		/// runs the arrival sequence, pays out and records the mission. missionString must be
		/// non-null when this is called, which holds from launch until the completion branch clears
		/// it.
		/// </summary>
		public bool updateMission() {
			if(missionPos==missionString.Length && enemy.Count==0) {
				fadefrom = true;
				console.stopMusic();
				console.playSuccess();
				state = STATE_GAME_ARRIVE_STATION;
				// Puts the ship off the left edge and clears its flash, pickup and invulnerability
				// state for the arrival animation.
				player_ship.x = -32;
				player_ship.y = 77;
				player_ship.flash = false;
				player_ship.collectValue = 0;
				player_ship.invunerable = 0;
				missionString = null;
				console.fadeToBlack();

				bool complete = false;
				bool story = false;
				// Only the first quest and the last mission of each tier (ids 15, 25, ... 65) move
				// the story forward. Each test checks the scene value already updated above, but
				// the required missionID differs per level, so one completion advances at most one
				// level. For example, id 15 at LEVEL_1 gives LEVEL_2 and fails the LEVEL_2 test
				// because that one needs id 25.
				if(scene==Dialogue.SCENE_FIRST_QUEST) {
					scene = Dialogue.SCENE_FIRST_DONE;
				}

				if(scene==Dialogue.SCENE_LEVEL_1 && missionID==15) {
					scene = Dialogue.SCENE_LEVEL_2;
					story=true;
				}

				if(scene==Dialogue.SCENE_LEVEL_2 && missionID==25) {
					scene = Dialogue.SCENE_LEVEL_3;
					story=true;
				}

				if(scene==Dialogue.SCENE_LEVEL_3 && missionID==35) {
					scene = Dialogue.SCENE_LEVEL_4;
					story=true;
				}

				if(scene==Dialogue.SCENE_LEVEL_4 && missionID==45) {
					scene = Dialogue.SCENE_LEVEL_5;
					story=true;
				}

				if(scene==Dialogue.SCENE_LEVEL_5 && missionID==55) {
					scene = Dialogue.SCENE_LEVEL_6;
					story=true;
				}

				// Finishing mission 65 at LEVEL_6 triggers the win sequence directly, and complete
				// suppresses the normal mission report.
				if(scene==Dialogue.SCENE_LEVEL_6 && missionID==65) {
					scene = Dialogue.SCENE_POST_GAME;
					handle(EVENT_WIN_GAME,0,this);
					complete = true;
				}
				int reward = credsForMission;
				if(!complete) {
					// In the trial, closing the report leads to EVENT_UNLOCK_GAME with value 3,
					// which shows the unlock pitch. In the full game the follow-up is -1.
					UIContainer.getContainer().push(new NamedTextBox("Mission Report","This mission has been a success!\nEarned "+reward+"cr"+(story?"\nNEW MISSION TIER UNLOCKED\nTHE ENEMY FORCES GROW STRONGER!":""),0,console.height-32,20,4,this, isFullGame()? -1 : EVENT_UNLOCK_GAME,3));
				}

				// The reward is paid even when the win sequence replaced the report.
				player_money += reward;
				if(missionID!=NO_MISSION) {
					// Converts the mission id to its missionLog row. For example, id 23 (tier 2,
					// entry 3) gives (2-1)*5 + (22%5) = 5 + 2 = 7, and id 15 gives 0 + 4 = 4.
					int ind = ((missionID/10)-1)*5+((missionID-1)%5);
					Console.WriteLine("finished mission: "+ind);
					missionLog[ind] = true;
				}
				missionID = NO_MISSION;
				return true;
			} else if(missionPos==missionString.Length && enemy.Count>0) {
				return false;
			} else {
				// A digit step spawns a megaship. Subtracting 48 turns the ASCII digit into its
				// value, so '3' selects megaship 3.
				if(Char.IsNumber(missionString[missionPos])) {
					int n = missionString[missionPos]-48;
					spawnMegaShipNumbered(n);
					UIContainer.getContainer().push(new NamedTextBox("Alien", Dialogue.megaAnnounce[r.Next(6)],0,console.height-32,20,4,this));
				} else {
					// Obstacle frame ranges for each letter: A 8 to 12, S 0 to 7, P 13 to 17, C 18
					// to 22, L 23 to 27, W 28 to 36. E and any unknown character spawn nothing but
					// still use up a step, which gives the field time to clear.
					switch(missionString[missionPos]) {
						case 'A':
							addOBS(r.Next(5)+8);
							break;
						case 'E':
							break;
						case 'S':
							addOBS(r.Next(8));
							break;
						case 'P':
							addOBS(13+ r.Next(5));
							break;
						case 'C':
							addOBS(18+ r.Next(5));
							break;
						case 'L':
							addOBS(23+r.Next(5));
							break;
						case 'W':
							addOBS(28+r.Next(9));
							break;
					}
				}
				// Advances after every non-final step, including E.
				missionPos++;
			}
			return false;
		}


		/// <summary>
		/// Builds a random plan of len steps, each one of E, S, A, P, C, L or W with equal chance,
		/// followed by a trailing E. No digits are ever produced, so random flights contain no
		/// megaships. missionID is NO_MISSION, so completing one pays credsForMission without
		/// touching missionLog or the story.
		/// </summary>
		public void randomFlightPlan(int len) {
			missionString = "";
			for(int i=0;i<len;i++) {
				switch(r.Next(7)) {
					case 0:
						missionString+="E";
						break;
					case 1:
						missionString+="S";
						break;
					case 2:
						missionString+="A";
						break;
					case 3:
						missionString+="P";
						break;
					case 4:
						missionString+="C";
						break;
					case 5:
						missionString+="L";
						break;
					case 6:
						missionString+="W";
						break;
				}
			}
			missionString += "E";
			missionID = NO_MISSION;
		}

		/// <summary>
		/// Same start coordinates as the constructor and EVENT_BE_AT_STATION use for the walking
		/// player.
		/// </summary>
		public void manToCraftPosition() {
			player_man.x = 464; 
			player_man.y = 720;
		}
		
		/// <summary>
		/// Builds the ship and walking-man entities with their renderer and behaviour, then the
		/// catalog, recipes and shop lists in that order, because setUpCrafting reads all[] and
		/// repopulateStores reads both. shop and crafts stay null until a menu event picks one of
		/// the lists.
		/// </summary>
		public World()
		{
			player_ship = new Entity(23,12);
			player_ship.addRenderer(new PlayerShipRenderer());
			player_ship.addBehaviour(new PlayerShipBehaviour ());
			player_ship.x = 80;
			player_ship.y = 80;
			
			player_man = new Entity(16,16);
			player_man.addRenderer(new PlayerManRenderer());
			player_man.addBehaviour(new PlayerManBehaviour ());
			player_man.x = 464;
			player_man.y = 720;

			inventory = new List<InventoryItem>();
			
			shop_items = new List<InventoryItem>();
			shop_drones = new List<InventoryItem>();
			shop_weapons = new List<InventoryItem>();
			
			crafts_drones = new List<InventoryItem>();
			crafts_weapons = new List<InventoryItem>();

			populateAllItems();
			setUpCrafting();
			repopulateStores();
		}
		
		/// <summary>
		/// Rebuilds every shop and crafting list from scratch using scene as the unlock level. At
		/// scene 3, items 0 to 17 are sold, plus 24 to 29 always, plus the shield restore at the
		/// front; drones are 100 to 111 and weapons 140 to 157. At scene 0 only the shield restore
		/// and 24 to 29 are sold. The bounds are capped at the ends of each block: 24, 121 and 166.
		/// </summary>
		public void repopulateStores() {
			shop_drones.Clear();
			shop_items.Clear();
			shop_weapons.Clear();
			crafts_drones.Clear();
			crafts_weapons.Clear();
			
			int newLevel = scene-3+1;
			
			shop_items.Add(all[ITEM_SHIELD_RESTORE]);
			for(int i=0;i<Math.Min(scene*6,ITEM_ENERGY_CRYSTAL);i++) {
				if(all[i]!=null)
					shop_items.Add(all[i]);
			}
			for(int i=ITEM_ENERGY_CRYSTAL;i<30;i++) {
				if(all[i]!=null)
					shop_items.Add(all[i]);
			}
			
			for(int i=ITEM_DRONE_U;i<Math.Min(ITEM_DRONE_U+scene*4,121);i++) {
				if(all[i]!=null)
					shop_drones.Add(all[i]);
			}
			for(int i=140;i<Math.Min(140+scene*6,166);i++) {
				if(all[i]!=null)
					shop_weapons.Add(all[i]);
			}
			
			// The crafting lists use the same ranges as the shops but keep only entries that have
			// a recipe.
			for(int i=ITEM_DRONE_U;i<Math.Min(ITEM_DRONE_U+scene*4,121);i++) {
				if(all[i]!=null && all[i].toCraft!=null && all[i].toCraft.Count!=0)
					crafts_drones.Add(all[i]);
			}
			
			for(int i=140;i<Math.Min(140+scene*6,166);i++) {
				if(all[i]!=null && all[i].toCraft!=null && all[i].toCraft.Count!=0)
					crafts_weapons.Add(all[i]);
			}
		}

		/// <summary>
		/// Any nonzero tile on layer 6 of the station map counts as an obstacle for the walking
		/// player.
		/// </summary>
		public bool isObsStation(int x, int y) {
			return station.getTileId(x,y,6)!=0;
		}
		/// <summary>
		/// Returns the tile id on layer 7 at that spot, the interaction layer of the station map.
		/// </summary>
		public int getActiveStation(int x, int y) {
			return station.getTileId(x, y, 7);
		}

		/// <summary>
		/// Central dispatcher for every UI callback and interaction. command selects the case. val
		/// carries the chosen menu option or a parameter such as a mission id. w is used only by
		/// EVENT_GAME_UNLOCKED. Most cases push a box whose follow-up event re-enters this method,
		/// so multi-step menus are chains of calls here.
		/// </summary>
		public void handle(int command, int val, World w) {
			switch(command) {
				// Intro pages chain together: each page sets introPart and pushes the next page's
				// text with the next event code. Page 5 hands off to EVENT_BEGIN_GAME.
				case EVENT_INTRO_PAGE1:
					introPart = 1;
					UIContainer.getContainer().push(new TextBox(Dialogue.introText[1], 0, 112,20,4,this,EVENT_INTRO_PAGE2));
					break;
				case EVENT_INTRO_PAGE2:
					introPart = 2;
					UIContainer.getContainer().push(new TextBox(Dialogue.introText[2], 0, 112,20,4,this,EVENT_INTRO_PAGE3));
					break;
				case EVENT_INTRO_PAGE3:
					introPart = 3;
					UIContainer.getContainer().push(new TextBox(Dialogue.introText[3], 0, 112,20,4,this,EVENT_INTRO_PAGE4));
					break;
				case EVENT_INTRO_PAGE4:
					introPart = 4;
					UIContainer.getContainer().push(new TextBox(Dialogue.introText[4], 0, 112,20,4,this,EVENT_INTRO_PAGE5));
					break;
				case EVENT_INTRO_PAGE5:
					introPart = 5;
					UIContainer.getContainer().push(new TextBox(Dialogue.introText[5], 0, 112,20,4,this,EVENT_BEGIN_GAME));
					break;
				case EVENT_SHOW_MAP:
					UIContainer.getContainer().push(new UIMap());
					break;
				// Returns to the splash screen after wiping in-memory progress with newGame; saved
				// data is not touched here.
				case EVENT_QUIT_GAME:
					newGame();
					console.playTitleMusic();
					state = STATE_SPLASH;
					break;
				// Abandoning costs a tenth of the money, rounded down by long division. For
				// example, 155 loses 15, and anything under 10 loses nothing. The player is placed
				// at the arrival spot and station music resumes.
				case EVENT_ABANDON_MISSION:
					fadefrom = true;
					UIContainer.getContainer().flush();
					console.playFail();
					console.crazyFadeToBlack();
					state = STATE_GAME_STATION;

					long loss = player_money/10;
					player_money -= loss;
					UIContainer.getContainer().push(new NamedTextBox("Mission Report","The Mission was Abandonded!\nLost "+loss+"cr.",0,console.height-32,18,4,this));
					
					player_man.x = 560;
					player_man.y = 70;
					console.playStationMusic();
					break;
				// Flushes any open UI and starts the intro chain at page 0.
				case EVENT_NEW_GAME:
					state = STATE_GAME_INTRO;
					console.fadeToBlack();
					fadefrom = true;
					UIContainer.getContainer().flush();
					UIContainer.getContainer().push(new TextBox(Dialogue.introText[0], 0, 112,20,4,this,EVENT_INTRO_PAGE1));
					introPart = 0;
					console.playIntroMusic();
					break;
				// Follow-up to the win text: back to the station at the start point with station
				// music.
				case EVENT_BE_AT_STATION:
					console.fadeToBlack();
					state = STATE_GAME_STATION;
					fadefrom = true;
					player_man.x = 464; 
					player_man.y = 720;
					console.playStationMusic();
					break;
				// Flushes the UI and shows the win text, whose follow-up is EVENT_BE_AT_STATION.
				case EVENT_WIN_GAME:
					state = STATE_GAME_WIN;
					fadefrom = true;
					UIContainer.getContainer().flush();
					UIContainer.getContainer().push(new TextBox(Dialogue.winText, 0, 112,20,4,this,EVENT_BE_AT_STATION));
					introPart = 0;
					console.playIntroMusic();
					break;
				// Starts play after the intro. newGame empties the inventory, so the basic cannon
				// copy added next is at index 0 and is equipped directly, bypassing the four-item
				// check.
				case EVENT_BEGIN_GAME:
					console.playStationMusic();
					newGame();
					scene = Dialogue.SCENE_INTRODUCTION;
					state = STATE_GAME_STATION;
					console.fadeToBlack();
					fadefrom = true;
					UIContainer.getContainer().flush();
					inventory.Add(all[ITEM_BASIC_CANNON].dupe());
					inventory[0].equiped = true;
					break;
				// In this text, & and * render as the button glyphs at font indices 45 and 46 (see
				// drawText).
				case EVENT_SHOW_BUTTONS:
					var buttons = new ListBox("In menus,\n\n& select\n* back\n\nIn space station,\n\n& interact\n* run\n\nIn space,\n\n& fire cannons\n* fire automatic weapons",8,8,18,16,this);
					UIContainer.getContainer().push(buttons);
					break;
				// On success the loaded state is shown at the station. On failure state is
				// unchanged and an error box is shown.
				case EVENT_LOAD:
					if(!Storage.loadSavedData(this)) {
						UIContainer.getContainer().push(new NamedTextBox("Oops...","Your save file is missing or corrupt!\nTry starting a new game..",0,console.height-32,18,4,this));
					} else {
						state = STATE_GAME_STATION;
						console.fadeToBlack();
						fadefrom = true;
						UIContainer.getContainer().flush();
						console.playStationMusic();
					}
					break;
				case EVENT_JUST_POP: // close the UI
					UIContainer.getContainer().pop();
					break;
				// Launch needs a flight plan. It resets the crash flags, obstacles, enemies, inert
				// entities, bullets, plan position and shields to 5, and reloads the megaship map.
				// The ship's behaviour and renderer lists are cleared and rebuilt with the base
				// pair before the equipped items add their guns, so equipment from earlier
				// launches does not stack. playerBullets is cleared before createEquipment because
				// drones are added straight into it.
				case EVENT_LEAVE_STATION: // Sally next to pod
					if(missionString==null) {
						UIContainer.getContainer().push(new NamedTextBox("Sally","You don't have a flight plan in your computer,\ngo talk to one of the boys at mission control.",0, console.height-32,18,4,this));
					} else {
						lastResourceTimer = 0;
						crashed=false;
						crash=false;
						
						console.stopMusic();
						console.fadeToBlack();
						fadefrom=true;
						
						player_ship.flash=false;
						player_ship.collectValue=0;
						player_ship.invunerable=0;
						
						obs.Clear();
						
						state = STATE_GAME_LEAVE_STATION;
						player_ship.x = 40;
						player_ship.y = 83;
						movement = 100;
						currentFrameType = -1;
						
						enemy.Clear();
						toBeAddedToEnemy.Clear();
						inert.Clear();
						missionPos = 0;
						player_ship.dammage = 5;
						megaship = TiledMax.Map.Open("/Application/Resources/megaship.tmx");
						
						playerBullets.Clear();
						toBeAddedToPlayerBullets.Clear();
						
						player_ship.mind.Clear();
						player_ship.eyes.Clear();
						player_ship.addRenderer(new PlayerShipRenderer());
						player_ship.addBehaviour(new PlayerShipBehaviour ());
						
						hasOGun = false;
						hasXGun = false;

						foreach(InventoryItem item in inventory) {
							if(item.equiped) {
								createEquipment(player_ship,item.id);
							}
						}
					}
					break;
				// After a crash the engineer gives the repair message once and clears crashed;
				// otherwise the normal dialogue for the scene is shown.
				case EVENT_TALK_ENGINEER: // sally talk
					if(crashed) {
						crashed= false;
						UIContainer.getContainer().push(new NamedTextBox("Sally","You took a pretty bad hit out there but I've managed to fix the shuttle up. Be more careful next time.",0, console.height-32,18,4,this));
					} else
						UIContainer.getContainer().push(new NamedTextBox("Sally",Dialogue.getDialogueByLevel(Dialogue.sally,scene,this),0,console.height-32,18,4,this));
					break;
				// The shop and crafting menus only open from the two shop dialogues once scene
				// reaches 2.
				case EVENT_TALK_SHOP_L: // rob talks
					UIContainer.getContainer().push(new NamedTextBox("Rob",Dialogue.getDialogueByLevel(Dialogue.rob,scene,this),0,console.height-32,18,4,this,(scene>=2)?EVENT_SHOW_BS:-1));
					break;
				case EVENT_TALK_SHOP_R: // Glorvib talks
					UIContainer.getContainer().push(new NamedTextBox("Glorvib",Dialogue.getDialogueByLevel(Dialogue.glorvib,scene,this),0,console.height-32,18,4,this,(scene>=2)?EVENT_SHOW_WC:-1));
					break;
				// The captain's line is chosen before scene changes. Talking to him moves the
				// intro scene on to the first quest, and the first-done scene on to level 1.
				case EVENT_TALK_CPTN: // Cptn Vee talks
					UIContainer.getContainer().push(new NamedTextBox("Cptn Vee",Dialogue.getDialogueByLevel(Dialogue.cptn,scene,this),0,console.height-32,18,4,this));
					if(scene==Dialogue.SCENE_INTRODUCTION) scene=Dialogue.SCENE_FIRST_QUEST;
					if(scene==Dialogue.SCENE_FIRST_DONE) scene=Dialogue.SCENE_LEVEL_1;
					break;
				// The mission tier menu follows this dialogue unless scene is below 3 and not 1.
				// So it is offered during scene 1 and from scene 3 on, and not at scenes 0 or 2.
				case EVENT_TALK_QUEST_U: // Thom talks
					UIContainer.getContainer().push(new NamedTextBox("Thom",Dialogue.getDialogueByLevel(Dialogue.thom,scene,this),0,console.height-32,18,4,this,(scene<3&&scene!=1)?-1:EVENT_SHOW_MISSION_TIERS));
					break;
				// Random flight plans need scene 3 or later and the full game. From scene 3 in the
				// trial, this leads to the unlock yes/no prompt (value 2).
				case EVENT_TALK_QUEST_D: // dave talks
					if(scene<3) {
						UIContainer.getContainer().push(new NamedTextBox("Dave",Dialogue.getDialogueByLevel(Dialogue.dave,scene,this),0,console.height-32,18,4,this));
					} else if(scene >= 3 && isFullGame()) {
						UIContainer.getContainer().push(new NamedTextBox("Dave",Dialogue.getDialogueByLevel(Dialogue.dave,scene,this),0,console.height-32,18,4,this,EVENT_RANDOM_FLIGHT));
					} else {
						UIContainer.getContainer().push(new NamedTextBox("Dave","Custom Flight Plans are only available in the full game.\nWould you like to unlock the full game?",0,console.height-32,18,4,this,EVENT_UNLOCK_GAME,2));
					}
					break;
				case EVENT_TALK_PERSON_A: // Roland talks
					UIContainer.getContainer().push(new NamedTextBox("Roland",Dialogue.getDialogueByLevel(Dialogue.roland,scene,this),0,console.height-32,18,4,this));
					break;
				case EVENT_TALK_PERSON_B: // Yuto talks
					UIContainer.getContainer().push(new NamedTextBox("Yuto",Dialogue.getDialogueByLevel(Dialogue.yuto,scene,this),0,console.height-32,18,4,this));
					break;
				case EVENT_TALK_PERSON_C: // Stephen talks
					UIContainer.getContainer().push(new NamedTextBox("Stephen",Dialogue.getDialogueByLevel(Dialogue.stephen,scene,this),0,console.height-32,18,4,this));
					break;
				case EVENT_TALK_PERSON_D: // Nick talks
					UIContainer.getContainer().push(new NamedTextBox("Nick",Dialogue.getDialogueByLevel(Dialogue.nick,scene,this),0,console.height-32,18,4,this));
					break;
				case EVENT_TALK_PERSON_E: // Baz talks
					UIContainer.getContainer().push(new NamedTextBox("Baz","If you need some help I'm the man to talk to...",0,console.height-32,18,4,this,EVENT_HELP_MENU,0));
					break;

				// val 0 replaces the UI with the topic menu. Values 1 to 7 push a help text on top
				// of that menu, so closing the text returns to it. 123 ("Nothing...") flushes
				// everything.
				case EVENT_HELP_MENU:
					if(val==123) {
						UIContainer.getContainer().flush();
					}
					if(val==0) {
						UIContainer.getContainer().flush();
						OptionsList helpTopics = new OptionsList(this);
						helpTopics.AddOption("Items",EVENT_HELP_MENU,1);
						helpTopics.AddOption("Weapons",EVENT_HELP_MENU,2);
						helpTopics.AddOption("Drones",EVENT_HELP_MENU,3);
						helpTopics.AddOption("Shopping",EVENT_HELP_MENU,4);
						helpTopics.AddOption("Crafting",EVENT_HELP_MENU,5);
						helpTopics.AddOption("Fighting",EVENT_HELP_MENU,6);
						helpTopics.AddOption("Megaships",EVENT_HELP_MENU,7);	
						helpTopics.AddOption("Nothing...",EVENT_HELP_MENU,123);
						UIContainer.getContainer().push(helpTopics);
					}
					if(val==1) {
						UIContainer.getContainer().push(new NamedTextBox("Baz","When you destroy a ship it may drop an item pod.\nCollect that item pod to earn an item.\nCheck items you've earned in your inventory.\nAccess your inventory by pressing start.\nItems can be used for crafting or sold for credits.",0,console.height-32,18,4,this));
					}
					if(val==2) {
						UIContainer.getContainer().push(new NamedTextBox("Baz","Weapons are key to survival in space.\nYou can buy new weapons for a premium or save some money by crafting them.\nCrafted weapons almost always work out cheaper than buying.\nRemember to equip a weapon you want to use before setting out on a mission.\nYou can equip up to 4 weapons or drones at once.",0,console.height-32,18,4,this));
					}
					if(val==3) {
						UIContainer.getContainer().push(new NamedTextBox("Baz","Drones are invunerable machines that orbit your shuttle.\nThey can be bought or crafted.\nRemember to equip any drones you buy or make before setting out on a mission.",0,console.height-32,18,4,this));
					}
					if(val==4) {
						UIContainer.getContainer().push(new NamedTextBox("Baz","Talk to the robot in the shopping area to buy items.\nYou can buy almost anything from him.\nMore items become available over time.\nHe will also buy items from you for a reduced price.",0,console.height-32,18,4,this));
					}
					if(val==5) {
						UIContainer.getContainer().push(new NamedTextBox("Baz","If you want the best weapons for the best prices then you want to craft them.\nEarn resources and items by collecting them on missions or buying them from Rob.\nTake these items to glorvib in the shopping area and he will make you an item for a small fee.\nRemember to equip your weapons and drones!",0,console.height-32,18,4,this));
					}
					if(val==6) {
						UIContainer.getContainer().push(new NamedTextBox("Baz","When in space you need to press either & or * to fire your weapons.\nAutomatic weapons are fired with * and cannons are fired with &.\nYou will lose shields by colliding with enemy bullets, enemy ships and walls.\nGet to the end of a stage and destroy all the enemies to complete the mission.\nShield restore items can be bought from the vendors.\nshield restore items restore your shields when depleted.",0,console.height-32,18,4,this));
					}
					if(val==7) {
						UIContainer.getContainer().push(new NamedTextBox("Baz","Megaships are powerful alien ships that appear rarely.\nThey have cannons which you must destroy in order to defeat them and armor that protects those cannons.\nEach megaship is different so try different weapons and tactics...\ngood luck!",0,console.height-32,18,4,this));
					}
					break;
				case EVENT_USE_DOOR: // locked door
					UIContainer.getContainer().push(new TextBox("This door is locked.",0,console.height-32,18,4,this));
					break;
				case EVENT_YOUR_DOOR: // your door
					UIContainer.getContainer().push(new NamedTextBox("Door",Dialogue.getDialogueByLevel(Dialogue.door,scene,this),0,console.height-32,18,4,this,scene>=3? EVENT_SAVE_PROMPT : -1));
					break;
				case EVENT_MACHINE: // game
					UIContainer.getContainer().push(new TextBox("Some sort of game machine.\nYou don't have time for this!",0,console.height-32,18,4,this));
					break;
				// Value 0 opens the inventory screen and value 1 closes all UI.
				case EVENT_SHOW_INVENTORY:
					if(val==0)
						UIContainer.getContainer().push(new Inventory());
					if(val==1)
						UIContainer.getContainer().flush();
					break;
				
				// Stores are rebuilt from the current scene on every open. The shared shop field
				// is pointed at the chosen list before Shop is pushed. Value 4 opens the sell
				// screen, and 0 only closes the menu.
				case EVENT_SHOW_SHOP:
					repopulateStores();
					UIContainer.getContainer().flush();
					if(val==1) {
						shop = shop_items;
						UIContainer.getContainer().push(new Shop());
					}
					if(val==2) {
						shop = shop_weapons;
						UIContainer.getContainer().push(new Shop());
					}
					if(val==3) {
						shop = shop_drones;
						UIContainer.getContainer().push(new Shop());
					}
					if(val==4)
						UIContainer.getContainer().push(new Sell());
					break;
				
				// Same pattern as the shop: rebuild, flush, point crafts at the chosen list, then
				// push the craft table. Value 0 only closes.
				case EVENT_SHOW_CRAFTING:
					repopulateStores();
					UIContainer.getContainer().flush();
					if(val==1)
					{
						crafts = crafts_weapons;
						UIContainer.getContainer().push(new CraftTable());
					}
					if(val==2)
					{
						crafts = crafts_drones;
						UIContainer.getContainer().push(new CraftTable());
					}
					break;
				
				case EVENT_SHOW_WC: // wc
					OptionsList ol = new OptionsList(this);
					ol.AddOption("Craft weapons",EVENT_SHOW_CRAFTING,1);
					ol.AddOption("Craft Drones",EVENT_SHOW_CRAFTING,2);
					ol.AddOption("Nothing",EVENT_SHOW_CRAFTING,0);
					UIContainer.getContainer().push(ol);
					break;
				case EVENT_SHOW_BS: // bs
					OptionsList shopMenu = new OptionsList(this);
					shopMenu.AddOption("Buy Items",EVENT_SHOW_SHOP,1);
					shopMenu.AddOption("Buy Weapons",EVENT_SHOW_SHOP,2);
					shopMenu.AddOption("Buy Drones",EVENT_SHOW_SHOP,3);
					shopMenu.AddOption("Sell",EVENT_SHOW_SHOP,4);
					shopMenu.AddOption("Nothing",EVENT_SHOW_SHOP,0);
					UIContainer.getContainer().push(shopMenu);
					break;
				// Value 3 closes the menu. Value 1 draws a full-screen plate so the screen shows
				// something during the write, closes the menu, saves, pauses 300 ms and confirms.
				// Value 2 only shows the rest message. Any other value builds the menu whose
				// options return here with 1 to 3.
				case EVENT_SAVE_PROMPT:
					if(val==3) {
						UIContainer.getContainer().pop();
					} else if(val==1) {
						console.frameStart();
						plates.rawdraw(0,0,24,console,0, 0, 40, 40);
						console.render();
						console.frameEnd();
						UIContainer.getContainer().pop();
						Storage.saveData(this);
						System.Threading.Thread.Sleep(300);
						UIContainer.getContainer().push(new TextBox("Saved.",0,console.height-32,18,4,this));
					}
					else if(val==2) {
						UIContainer.getContainer().pop();
						UIContainer.getContainer().push(new TextBox("You are now well rested.",0,console.height-32,18,4,this));

					}
					else {
						OptionsList restMenu = new OptionsList(this);
						restMenu.AddOption("Save",EVENT_SAVE_PROMPT,1);
						restMenu.AddOption("Rest",EVENT_SAVE_PROMPT,2);
						restMenu.AddOption("Nothing",EVENT_SAVE_PROMPT,3);
						UIContainer.getContainer().push(restMenu);
					}
					break;
				// Tier 1 is always listed. In the full game, tier n is added once scene reaches
				// n+2, so tier 2 needs scene 4 and tier 6 needs scene 8. The trial offers the
				// unlock option instead. "back" sends value 7, which EVENT_SHOW_MISSIONS treats as
				// a pop.
				case EVENT_SHOW_MISSION_TIERS:
					OptionsList opt = new OptionsList(this);
					opt.AddOption("Mission Tier 1",EVENT_SHOW_MISSIONS,1);
					if(isFullGame()) {
						if(scene>=4) opt.AddOption("Mission Tier 2",EVENT_SHOW_MISSIONS,2);
						if(scene>=5) opt.AddOption("Mission Tier 3",EVENT_SHOW_MISSIONS,3);
						if(scene>=6) opt.AddOption("Mission Tier 4",EVENT_SHOW_MISSIONS,4);
						if(scene>=7) opt.AddOption("Mission Tier 5",EVENT_SHOW_MISSIONS,5);
						if(scene>=8) opt.AddOption("Mission Tier 6",EVENT_SHOW_MISSIONS,6);
					} else {
						opt.AddOption("unlock full game...",EVENT_UNLOCK_GAME,1);
					}

					opt.AddOption("back",EVENT_SHOW_MISSIONS,7);
					UIContainer.getContainer().push(opt);
					break;
					
				case EVENT_GAME_UNLOCKED:
					console.playSuccess();
					UIContainer.getContainer().push(new TextBox("FULL GAME UNLOCKED!!!", 0, 100,18,3,w));
					break;
				case EVENT_RANDOM_FLIGHT: // dave random flight plans
					OptionsList flightLengths = new OptionsList(this);
					flightLengths.AddOption("Short flight",EVENT_RANDOM_CHOOSE,1);
					flightLengths.AddOption("medium flight",EVENT_RANDOM_CHOOSE,2);
					flightLengths.AddOption("long flight",EVENT_RANDOM_CHOOSE,3);
					flightLengths.AddOption("Explain...",EVENT_RANDOM_CHOOSE,4);
					flightLengths.AddOption("cancel",EVENT_RANDOM_CHOOSE,0);
					UIContainer.getContainer().push(flightLengths);
					break;
				// Sets the plan and reward for the chosen length. Short is 6 random steps plus the
				// trailing E, paying 10*scene; medium is 12 steps at 20*scene; long is 24 steps at
				// 30*scene. At scene 4 that is 40, 80 or 120 credits. The extra line in the long
				// reply appears on roughly one roll in a thousand.
				case EVENT_RANDOM_CHOOSE: // dave random flight plans choice
					UIContainer.getContainer().flush();
					string text = "you're a strange one...";
					if(val==0)
						text = "Nothing for you today, then?\ncome back and see me any time...";
					if(val==4) {
						text = "I can create a flight plan for you that will be unlike any mission.\nEach time I create one it will be different.\nYou can take them as many times as you like.\nThey're good for practice, earning money and resources.\nLet me know if you want one.";
					}
					if(val==1) {
						text = "I've locked that short little flight plan into your computer.\nEnjoy!"; 
						randomFlightPlan(6); 
						credsForMission = 10*scene;
					}
					if(val==2) {
						text = "A medium length flight?\nOK...\nAll done.\nLocked into your computer.\nCome back any time."; 
						randomFlightPlan(12); 
						credsForMission = 20*scene;
					}
					if(val==3) {
						text = "You'd like a long one?\n"+((r.Next(1000)==123)? "Wouldn't we all.\n" : "") +"OK...\nI've programmed your flight computer.\nCome back any time!"; 
						randomFlightPlan(24); 
						credsForMission = 30*scene;
					}
					UIContainer.getContainer().push(new NamedTextBox("Dave",text,0,console.height-32,18,4,this));
					break;
				
				// Value 7 pops the tier menu. Values 1 to 6 list that tier's five missions with
				// ids 10*val+i+1; for example, tier 2, first entry is id 21, row 5. During the
				// first quest only row 0 is offered, with FIRST_MISSION. Completed missions carry
				// " #", which drawText renders as glyph 44.
				case EVENT_SHOW_MISSIONS: // mission tiers
					if(val==7) {
						UIContainer.getContainer().pop();
					} else if(val >= 1 && val<7) {
						OptionsList missionList = new OptionsList(this);
						if(scene==Dialogue.SCENE_FIRST_QUEST) {
							missionList.AddOption(missions[0,0],EVENT_SHOW_MISSION_DETAILS,FIRST_MISSION);
						} else {
							for(int i=0;i<5;i++) {
								missionList.AddOption(missions[((val-1)*5)+i,0]+(missionLog[((val-1)*5)+i]? " #" : ""),EVENT_SHOW_MISSION_DETAILS,10*val+i+1);
							}
						}
						missionList.AddOption("Cancel",EVENT_SHOW_MISSION_DETAILS,0);
						UIContainer.getContainer().push(missionList);
					}
					break;
				
				// Flushes the UI first, so value 0 simply closes everything. Value 2 asks yes/no,
				// and value 1 runs the blocking store flow. Value 3 pushes the feature list and
				// then the choice menu on top of it; the constants passed to ListBox equal 18 and
				// 16, the same size arguments as the controls list.
				case EVENT_UNLOCK_GAME:
					UIContainer.getContainer().flush();
					if(val==2) {
						OptionsList opt22 = new OptionsList(this);
						opt22.AddOption("Yes please!",EVENT_UNLOCK_GAME,1);
						opt22.AddOption("Not right now...",EVENT_UNLOCK_GAME,0);
						UIContainer.getContainer().push(opt22);
					} else if(val==1) {
						showPleaseBuyScreen();
					} else if(val==3) {
						
						var cj = new ListBox("Unlock the full game for...\n\n >loads more weapons\n >loads more drones\n >30 story missions\n >6 megaships\n >custom flight plans\n >support indie games\n\nCan you destroy all six megaships and save the galaxy from general xzarod?",8,8,ITEM_UNKNOWN_METAL,ITEM_BLAST_CHAMBER,this);
						UIContainer.getContainer().push(cj);
						
						OptionsList opt22 = new OptionsList(this);
						opt22.AddOption("Unlock full game",EVENT_UNLOCK_GAME,1);
						opt22.AddOption("Continue trial",EVENT_UNLOCK_GAME,0);
						UIContainer.getContainer().push(opt22);
					}
					break;
				
				// Decodes the mission id into tier and entry. For example, 23 gives x = 1 and y =
				// 2, which is row 7. The briefing's follow-up passes the same id on to
				// EVENT_SELECT_MISSION.
				case EVENT_SHOW_MISSION_DETAILS: // mission info
					if(val==0) {
						UIContainer.getContainer().pop();
					} else {
						int x = (val/10)-1;
						int y = (val%10)-1;
						UIContainer.getContainer().push(new NamedTextBox("Thom",missions[x*5+y,1]+"" ,0,console.height-32,18,4,this,EVENT_SELECT_MISSION,val));
					}
					break;
					
				case EVENT_SELECT_MISSION: // start mission dialog
					OptionsList takeMission = new OptionsList(this);
					takeMission.AddOption("TAKE MISSION",EVENT_CONFIRM_MISSION,val);
					takeMission.AddOption("CANCEL",EVENT_CONFIRM_MISSION,0);
					UIContainer.getContainer().push(takeMission);
					break;
					
				// Value 0 declines and returns to the tier menu. Otherwise the id is stored, the
				// reward is set to id*scene (for example, mission 23 at scene 4 pays 92), and the
				// plan string is loaded. missionPos is reset later, at launch.
				case EVENT_CONFIRM_MISSION: // start mission
					UIContainer.getContainer().flush();
					if(val==0) {
						UIContainer.getContainer().push(new NamedTextBox("Thom","That sound too tough?\nOK\nAnything else I can do for you?",0,console.height-32,18,4,this, EVENT_SHOW_MISSION_TIERS));
					} else {
						missionID = val;
						credsForMission = val*scene;
						int x = (val/10)-1;
						int y = (val%10)-1;
						missionString = missions[x*5+y,2];
						UIContainer.getContainer().push(new NamedTextBox("Thom","OK, I've locked that into your flight computer.\nGood luck!" ,0,console.height-32,18,4,this));
					}
					break;
				case EVENT_SAVE_YES:
					break;
			}
		}

		/// <summary>
		/// Places a new obstacle frame of type i at the right edge of the screen, with its renderer
		/// and behaviour keyed to the same type. currentFrameType is updated so addEnemy matches
		/// enemies to the terrain.
		/// </summary>
		public void addOBS(int i) {
			Entity obstacle = new Entity(0,0);
			
			obstacle.x = console.width;
			obstacle.y = 0;
			
			OBSRenderer renderer = new OBSRenderer(i);
			
			obstacle.addBehaviour(new OBSBehaviour(i));
			obstacle.addRenderer(renderer);
			obs.Add(obstacle);
			currentFrameType = i;
		}
		
		/// <summary>
		/// Spawns at most one enemy per call. Nothing spawns once the plan is used up, when the
		/// enemy count has reached max(scene, 3), or before any obstacle frame exists. Strength
		/// scales with scene: at scene 4, small ships get dammage 8, large ships 20 and the 32x32
		/// ship 40.
		/// </summary>
		public void addEnemy() {
			if(missionPos==missionString.Length) return;
			if(enemy.Count>=Math.Max(scene,3)) return;
			if(currentFrameType==-1) return;
			
			int dammage = scene*5;
			int space = scene*2;
			
			// Frame types 8 to 12 are the ones the A step spawns. In that terrain only
			// non-shooting sprites appear, half 16x16 and half 8x8, all moving with the
			// ESCAPE_NEVER option and with no dammage set here.
			if(currentFrameType>7 && currentFrameType<13) {
				if(r.Next(2)==1) {
					Entity be = new Entity(16,16);
					be.tilex=43;
					be.tiley=r.Next(2);
					be.frameMax = 1;
					if(be.tiley==1) be.tilex += r.Next(2);
					be.addRenderer(new AnimatedSpriteRenderer());
					be.addBehaviour(new EnemyMovementBehaviour(false,false,false,EnemyMovementBehaviour.ESCAPE_NEVER));
					be.x = console.width+64;
					be.y = r.Next(console.height-16);
					be.xv = r.Next(3)+1.5f;
					enemy.Add(be);
				} else {
					Entity be = new Entity(8,8);
					be.tilex=88;
					be.tiley=r.Next(2);
					be.tilex = be.tilex + r.Next(2);
					be.addRenderer(new SmallSpriteRenderer());
					be.addBehaviour(new EnemyMovementBehaviour(false,false,false,EnemyMovementBehaviour.ESCAPE_NEVER));
					be.x = console.width+16;
					be.y = r.Next(console.height-16);
					be.xv = r.Next(3)+1.5f;
					enemy.Add(be);
				}
			} else {
				// Elsewhere, nine spawns in ten are small animated ships with random movement
				// flags, and one in ten is a larger ship that shoots.
				if(r.Next(10)!=0) {
					Entity be = new Entity(16,16);
					be.dammage = space;
					be.tilex=1;
					if(r.Next(2)==0) {
						be.tiley=17+r.Next(4);						
						be.frameMax = 4;
					} else {
						be.tiley=28+r.Next(9);
						be.frameMax = 2;
					}
					be.addRenderer(new AnimatedSpriteRenderer());
					bool approachPlayer = r.Next(2)==0;
					bool moveToCenter = r.Next(2)==0;
					bool hover = r.Next(2)==0;
					be.addBehaviour(new EnemyMovementBehaviour(moveToCenter,hover,approachPlayer,40));
					be.x = console.width+64;
					be.y = r.Next(console.height-16);
					// A ship with the approach flag starts in the right half of the screen, just
					// above or just below it, instead of off the right edge.
					if(approachPlayer) {
						be.x = console.width/2 + r.Next(console.width/2);
						if(r.Next(2)==1) be.y = console.height+16;
						else be.y = -16;
					}
					be.xv = r.Next(3)+1.5f;
					be.faceLeft = true;
					enemy.Add(be);
				} else {
					// Five large-ship variants, differing in sprite row. Case 1 is the 32x32 one
					// with double dammage and ShootPlayerBehaviour; the rest are 32x16 with
					// ShootForwardBehaviour.
					switch(r.Next(5)) {
					case 0:
						Entity ship16 = new Entity(32,16);
						ship16.dammage = dammage;
						ship16.tilex=1;
						ship16.tiley=16;
						ship16.frameMax = 0;
						ship16.addRenderer(new LargeShipRenderer(2,1));
						bool approachPlayer16 = r.Next(2)==0;
						bool moveToCenter16 = r.Next(2)==0;
						bool hover16 = r.Next(2)==0;
						ship16.addBehaviour(new EnemyMovementBehaviour(moveToCenter16,hover16,approachPlayer16,40));
						ship16.addBehaviour(new ShootForwardBehaviour());
						ship16.x = console.width+64;
						ship16.y = r.Next(console.height-16);
						if(approachPlayer16) {
							ship16.x = console.width/2 + r.Next(console.width/2);
							if(r.Next(2)==1) ship16.y = console.height+16;
							else ship16.y = -16;
						}
						ship16.xv = r.Next(3)+1.5f;
						ship16.faceLeft = true;
						enemy.Add(ship16);
						break;
					case 1:
						Entity ship21 = new Entity(32,32);
						ship21.dammage = dammage*2;
						ship21.tilex=1;
						ship21.tiley=21;
						ship21.frameMax = 0;
						ship21.addRenderer(new LargeShipRenderer(2,2));
						bool approachPlayer21 = r.Next(2)==0;
						bool moveToCenter21 = r.Next(2)==0;
						bool hover21 = r.Next(2)==0;
						ship21.addBehaviour(new EnemyMovementBehaviour(moveToCenter21,hover21,approachPlayer21,40));
						ship21.addBehaviour(new ShootPlayerBehaviour());
						ship21.x = console.width+64;
						ship21.y = r.Next(console.height-16);
						if(approachPlayer21) {
							ship21.x = console.width/2 + r.Next(console.width/2);
							if(r.Next(2)==1) ship21.y = console.height+16;
							else ship21.y = -16;
						}
						ship21.xv = r.Next(3)+1.5f;
						ship21.faceLeft = true;
						enemy.Add(ship21);
						break;
					case 2:
						Entity ship23 = new Entity(32,16);
						ship23.dammage = dammage;
						ship23.tilex=1;
						ship23.tiley=23;
						ship23.frameMax = 0;
						ship23.addRenderer(new LargeShipRenderer(2,1));
						bool approachPlayer23 = r.Next(2)==0;
						bool moveToCenter23 = r.Next(2)==0;
						bool hover23 = r.Next(2)==0;
						ship23.addBehaviour(new EnemyMovementBehaviour(moveToCenter23,hover23,approachPlayer23,40));
						ship23.addBehaviour(new ShootForwardBehaviour());
						ship23.x = console.width+64;
						ship23.y = r.Next(console.height-16);
						if(approachPlayer23) {
							ship23.x = console.width/2 + r.Next(console.width/2);
							if(r.Next(2)==1) ship23.y = console.height+16;
							else ship23.y = -16;
						}
						ship23.xv = r.Next(3)+1.5f;
						ship23.faceLeft = true;
						enemy.Add(ship23);
						break;
					case 3:
						Entity ship24 = new Entity(32,16);
						ship24.dammage = dammage;
						ship24.tilex=1;
						ship24.tiley=24;
						ship24.frameMax = 0;
						ship24.addRenderer(new LargeShipRenderer(2,1));
						bool approachPlayer24 = r.Next(2)==0;
						bool moveToCenter24 = r.Next(2)==0;
						bool hover24 = r.Next(2)==0;
						ship24.addBehaviour(new EnemyMovementBehaviour(moveToCenter24,hover24,approachPlayer24,40));
						ship24.addBehaviour(new ShootForwardBehaviour());
						ship24.x = console.width+64;
						ship24.y = r.Next(console.height-16);
						if(approachPlayer24) {
							ship24.x = console.width/2 + r.Next(console.width/2);
							if(r.Next(2)==1) ship24.y = console.height+16;
							else ship24.y = -16;
						}
						ship24.xv = r.Next(3)+1.5f;
						ship24.faceLeft = true;
						enemy.Add(ship24);
						break;
					case 4:
						Entity ship25 = new Entity(32,16);
						ship25.dammage = dammage;
						ship25.tilex=1;
						ship25.tiley=25;
						ship25.frameMax = 0;
						ship25.addRenderer(new LargeShipRenderer(2,1));
						bool approachPlayer25 = r.Next(2)==0;
						bool moveToCenter25 = r.Next(2)==0;
						bool hover25 = r.Next(2)==0;
						ship25.addBehaviour(new EnemyMovementBehaviour(moveToCenter25,hover25,approachPlayer25,40));
						ship25.addBehaviour(new ShootForwardBehaviour());
						ship25.x = console.width+64;
						ship25.y = r.Next(console.height-16);
						if(approachPlayer25) {
							ship25.x = console.width/2 + r.Next(console.width/2);
							if(r.Next(2)==1) ship25.y = console.height+16;
							else ship25.y = -16;
						}
						ship25.xv = r.Next(3)+1.5f;
						ship25.faceLeft = true;
						enemy.Add(ship25);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Exclusive upper bound on resource ids dropped by enemies, widening by 6 per scene up to
		/// 30. For example, scene 4 gives ids 0 to 11. Scenes outside 3 to 9 use 6.
		/// </summary>
		public int getMaxResourceForCurrentScene() {
			switch(scene) {
			case 3: return 6;
			case 4: return 12;
			case 5: return 18;
			case 6: return 24;
			case 7: return 30;
			case 8: return 30;
			case 9: return 30;
			}
			return 6;
		}

		/// <summary>
		/// The megaship is queued into toBeAddedToEnemy. Once it is in the enemy list,
		/// updateMission holds the mission end until it is gone.
		/// </summary>
		public void spawnMegaShipNumbered(int n) {
			Entity megaShip = new Entity(-1,-1);
			megaShip.x = console.width;
			megaShip.y = 0;
			megaShip.frameMax = 0;
			megaShip.addRenderer(new MegaShipRenderer(n));
			megaShip.addBehaviour(new MegaShipBehaviour(this,n,6));
			toBeAddedToEnemy.Add(megaShip);
		}

		/// <summary>
		/// Drops a pickup where e was. One time in ten it is a single sellable item, ids 60 to 70.
		/// Otherwise it is 1 to 3 of a crafting resource below the scene cap.
		/// </summary>
		public void spawnResourceFrom(Entity e) {
			Entity be = new Entity(8,8);
			be.x = e.x;
			be.y = e.y;
			be.frameMax = 0;
			be.addRenderer(new WideSpriteRenderer());
			if(r.Next(10)==0) {
				be.addBehaviour(new ResourceBehaviour(r.Next(11)+ITEM_MINERALS,1));
			} else {
				be.addBehaviour(new ResourceBehaviour(r.Next(getMaxResourceForCurrentScene()),r.Next(3)+1));
			}
			be.tilex=7;
			be.tiley=45;
			inert.Add(be);			
		}

		/// <summary>
		/// Aims at e's current position; later movement of e is not followed.
		/// </summary>
		public void shootBadAt(float origin_x,float  origin_y, Entity e,  int dammage, int spd) {
			shootBadAt(origin_x,  origin_y,  e.x,  e.y,  dammage,  spd);
		}
		/// <summary>
		/// Speeds below 3 are raised to 3. Atan2 is called with x first, so Sin gives the x share
		/// and Cos the y share of a velocity of length spd toward the target. For example, a target
		/// straight to the right gives angle π/2, xv = spd and yv = 0. The shot expires after 300
		/// and is queued as an enemy so it hurts the player on contact.
		/// </summary>
		public void shootBadAt(float origin_x,float  origin_y, float  dx, float dy,  int dammage, int spd) {
			if(spd<3) spd = 3;
			Entity be = new Entity(5,5);
			be.dammage = dammage;
			be.x = origin_x;
			be.y = origin_y;
			be.addRenderer(new SmallSpriteRenderer());
			be.addBehaviour(new VelocityBehaviour(false));
			be.addBehaviour(new TimeOutBehaviour(300));
			be.addBehaviour(new KillsPlayerBehaviour());
			float ang = (float)Math.Atan2(dx-origin_x,  dy-origin_y);
			be.xv = (float)Math.Sin(ang)*spd;
			be.yv = (float)Math.Cos(ang)*spd;
			be.tilex=1;
			be.tiley=13;
			toBeAddedToEnemy.Add(be);
		}
		
		
		/// <summary>
		/// Launches one megaship part, ids 51 to 55. NextDouble is never negative, so the drift is
		/// always rightward and downward, up to 6 on each axis.
		/// </summary>
		public void spawnMegaResourceFrom(float  x, float y) {
			Entity be = new Entity(8,8);			
			be.x = x;
			be.y = y;
			be.xv = (float)r.NextDouble()*6;
			be.yv = (float)r.NextDouble()*6;
			be.frameMax = 0;
			be.addRenderer(new WideSpriteRenderer());
			be.addBehaviour(new VelocityBehaviour(true));
			be.addBehaviour(new ResourceBehaviour(r.Next(5)+ITEM_MEGA_SHIP_COMPUTER,1));
			be.tilex=7;
			be.tiley=45;
			inert.Add(be);			
		}
		
		/// <summary>
		/// A 10-frame explosion sprite that removes itself after 40.
		/// </summary>
		public void explosion(Entity e) {
			Entity be = new Entity(16,16);
			be.x = e.x;
			be.y = e.y;
			be.frameMax = 10;
			be.addRenderer(new AnimatedSpriteRenderer());
			be.addBehaviour(new VelocityBehaviour(false));
			be.addBehaviour(new TimeOutBehaviour(40));
			be.tilex=1;
			be.tiley=27;
			inert.Add(be);
		}
		
		public void explosion(float x, float y) {
			Entity be = new Entity(16,16);
			be.x = x;
			be.y = y;
			be.frameMax = 10;
			be.addRenderer(new AnimatedSpriteRenderer());
			be.addBehaviour(new VelocityBehaviour(false));
			be.addBehaviour(new TimeOutBehaviour(40));
			be.tilex=1;
			be.tiley=27;
			inert.Add(be);
		}
		/// <summary>
		/// Shot for the twin drones: damage 4, heading right at 4 from the drone's position, queued
		/// as a player bullet.
		/// </summary>
		public void droneTwinFire(Entity e) {
			Entity be = new Entity(8,8);
			be.dammage = 4;
			be.x = e.x;
			be.y = e.y;
			be.addRenderer(new SmallSpriteRenderer());
			be.addBehaviour(new VelocityBehaviour(false));
			be.xv = 4;
			be.tilex=4;
			be.tiley=14;
			toBeAddedToPlayerBullets.Add(be);
		}
		
		/// <summary>
		/// Shot for the single-fire drones: damage 8 with the plain bullet sprite.
		/// </summary>
		public void droneFire(Entity e) {
			Entity be = new Entity(8,8);
			be.dammage = 8;
			be.x = e.x;
			be.y = e.y;
			be.addRenderer(new SmallSpriteRenderer());
			be.addBehaviour(new VelocityBehaviour(false));
			be.xv = 4;
			be.tilex=1;
			be.tiley=13;
			toBeAddedToPlayerBullets.Add(be);
		}
		
		/// <summary>
		/// Fast vortex shot from the ship: damage 4, speed 10.
		/// </summary>
		public void VortexFire() {
			Entity be = new Entity(8,8);
			be.dammage = 4;
			be.x = player_ship.x;
			be.y = player_ship.y;
			be.addRenderer(new SmallSpriteRenderer());
			be.addBehaviour(new VelocityBehaviour(true));
			be.xv = 10;
			be.tilex=2;
			be.tiley=14;
			toBeAddedToPlayerBullets.Add(be);
		}

		/// <summary>
		/// Plain shot from the ship: damage 4 at speed 4.
		/// </summary>
		public void playerFire() {
			Entity be = new Entity(8,8);
			be.dammage = 4;
			be.x = player_ship.x;
			be.y = player_ship.y;
			be.addRenderer(new SmallSpriteRenderer());
			be.addBehaviour(new VelocityBehaviour(false));
			be.xv = 4;
			be.tilex=1;
			be.tiley=13;
			toBeAddedToPlayerBullets.Add(be);
		}
		
		public void playerFireCustom(int tx, int ty, int dammage, int speed) {
			playerFireCustom(tx,ty,dammage,speed,1);
		}
		public void playerFireCustom(int tx, int ty, int dammage, float speed, int count) {
			playerFireCustom(tx,ty,dammage,speed,0,1);
		}
		/// <summary>
		/// The bullet starts count*speed ahead of the ship on x, so a shot with count 2 and speed 4
		/// appears 8 pixels further forward than one with count 1.
		/// </summary>
		public void playerFireCustom(int tx, int ty, int dammage, float speed, float yspeed, int count) {
			Entity be = new Entity(8,8);
			be.dammage = dammage;
			be.x = player_ship.x + (count*speed);
			be.y = player_ship.y;
			be.addRenderer(new SmallSpriteRenderer());
			be.addBehaviour(new VelocityBehaviour(false));
			be.addBehaviour(new VelocityBehaviour(false));
			be.xv = speed;
			be.yv = yspeed;
			be.tilex=tx;
			be.tiley=ty;
			toBeAddedToPlayerBullets.Add(be);
		}
		
		/// <summary>
		/// With enemies present the shot tracks one picked at random; otherwise it flies straight.
		/// xv gives its initial rightward speed.
		/// </summary>
		public void playerFireCustomHome(int tx, int ty, int dammage, int spd, int count) {
			Entity be = new Entity(8,8);
			be.dammage = dammage;
			be.x = player_ship.x;
			be.y = player_ship.y;
			be.addRenderer(new SmallSpriteRenderer());
			if(enemy.Count>0) be.addBehaviour(new TrackBehaviour(enemy[r.Next(enemy.Count)],spd));
			else be.addBehaviour(new VelocityBehaviour(false));
			be.xv = spd;
			be.tilex=tx;
			be.tiley=ty;
			toBeAddedToPlayerBullets.Add(be);
		}

		/// <summary>
		/// Returns the pixel width of text on one line. Text is upper-cased, punctuation is mapped
		/// to glyph indices 26 to 31 and 42 to 46, digits to 32 to 41 and letters to 0 to 25, and
		/// the widths are summed. The mapped punctuation codes are control characters, so the digit
		/// and letter tests leave them unchanged. Spaces add 4 and newlines add nothing. For
		/// example, "GO 2" gives 4 + 4 + 4 + 8 = 20.
		/// </summary>
		public int measureString(string text) {
			char[] chars = text.ToUpper().ToCharArray();
			int length = text.Length;
			int pos = 0;
			for(int i=0;i<length;i++) {
				char c = chars[i];
				if(c=='.') c = (char)26;
				else if(c=='!') c = (char)27;
				else if(c=='\'') c = (char)28;
				else if(c==',') c = (char)29;
				else if(c=='?') c = (char)30;
				else if(c=='>') c = (char)31;
				else if(c=='(') c = (char)42;
				else if(c==')') c = (char)43;
				else if(c=='#') c = (char)44;
				else if(c=='&') c = (char)45;
				else if(c=='*') c = (char)46;
				if(c=='\n') {
					
				}
				else if(c==' ') { 
					pos+=4;
				}
				else {
					if(Char.IsNumber(c)) {
						c = (char)(c-48);
						c = (char)(c+32);
					}
					if(Char.IsLetter(c)) {
						c = (char)(c-65);
					}
					pos+= letterWidths[c];
				}
			}
			return pos;
		}

		/// <summary>
		/// Draws text on one line at y using the same glyph mapping as measureString, so the two
		/// agree on widths. Each glyph comes from sprite row 15. A newline is skipped without
		/// moving down.
		/// </summary>
		public void drawText(string text, int x, int y) {
			char[] chars = text.ToUpper().ToCharArray();
			int length = text.Length;
			int pos = 0;
			for(int i=0;i<length;i++) {
				char c = chars[i];
				if(c=='.') c = (char)26;
				else if(c=='!') c = (char)27;
				else if(c=='\'') c = (char)28;
				else if(c==',') c = (char)29;
				else if(c=='?') c = (char)30;
				else if(c=='>') c = (char)31;
				else if(c=='(') c = (char)42;
				else if(c==')') c = (char)43;
				else if(c=='#') c = (char)44;
				else if(c=='&') c = (char)45;
				else if(c=='*') c = (char)46;
				if(c==' ') { 
					pos+=4;
				}
				else {
					if(c=='\n') {
							
					}
					else {
						if(Char.IsNumber(c)) {
							c = (char)(c-48);
							c = (char)(c+32);
						}
						if(Char.IsLetter(c)) {
							c = (char)(c-65);
						}
						console.drawSprite(x+pos,y,c,15);
						pos+= letterWidths[c];
					}
				}
			}
		}

		/// <summary>
		/// Draws digits right to left, each 8 pixels left of the one before, ending just left of x.
		/// For example, 305 at x = 100 puts 5 at 92, 0 at 84 and 3 at 76. The do-while means 0
		/// still draws one digit.
		/// </summary>
		public void drawNumber(long number, int x, int y) {
			int i = 1;
			do {
				int digit = (int)(number%10);
				console.drawSprite(x-i*8,y,digit,16);
				number = number/10;
				i++;
			} while(number>0);
		}

		/// <summary>
		/// Draws a frame width by height tiles in size from a 3x3 tile set in columns 1 to 3 and
		/// rows 0 to 2: corners, edges and fill. Tiles are console.tile_s apart. The left column is
		/// tested first, so with a width of 1 only the left-edge pieces are drawn.
		/// </summary>
		public void drawBox(int x, int y, int width, int height) {
			for(int w=0;w<width;w++) {
				for(int h=0;h<height;h++) {
					if(w==0) {
						if(h==0)
							console.drawSprite(x+(w*console.tile_s),y+(h*console.tile_s),1,0);
						else if(h==height-1)
							console.drawSprite(x+(w*console.tile_s),y+(h*console.tile_s),1,2);
						else
							console.drawSprite(x+(w*console.tile_s),y+(h*console.tile_s),1,1);
					} else if(h==0) {
						if(w==width-1)
							console.drawSprite(x+(w*console.tile_s),y+(h*console.tile_s),3,0);
						else
							console.drawSprite(x+(w*console.tile_s),y+(h*console.tile_s),2,0);
					} else if(h==height-1) {
						if(w==width-1)
							console.drawSprite(x+(w*console.tile_s),y+(h*console.tile_s),3,2);
						else
							console.drawSprite(x+(w*console.tile_s),y+(h*console.tile_s),2,2);
					} else if(w==width-1) {
						console.drawSprite(x+(w*console.tile_s),y+(h*console.tile_s),3,1);
					} else {
						console.drawSprite(x+(w*console.tile_s),y+(h*console.tile_s),2,1);
					}
				}
			}
		}

		/// <summary>
		/// Turns an equipped item id into gear. Guns become behaviours on player_ship, whatever
		/// orbit is; multi-barrel weapons add several behaviours that differ in one argument.
		/// Drones are entities with dammage 10 that circle orbit and go straight into
		/// playerBullets, so they damage enemies on contact. Ids without a case, such as resources,
		/// add nothing.
		/// </summary>
		public void createEquipment(Entity orbit, int type) {
			switch(type) {
				case ITEM_BASIC_CANNON:
					hasXGun = true;
					player_ship.addBehaviour(new BasicGunBehaviour(1,13,2,4));
					break;
				case ITEM_ENERGY_CANNON:
					hasXGun = true;
					player_ship.addBehaviour(new BasicGunBehaviour(2,13,4,3));
					break;
				case ITEM_FLAME_CANNON:
					hasOGun = true;
					player_ship.addBehaviour(new AutoGunBehaviour(0,13,1,4,6));
					break;
				case ITEM_MISSILES:
					hasOGun = true;
					player_ship.addBehaviour(new AutoGunBehaviour(3,13,10,3,20));
					break;
				case ITEM_MICRO_MISSILES:
					hasOGun = true;
					player_ship.addBehaviour(new AutoGunBehaviour(4,13,1,6,1));
					break;
				case ITEM_BLASTER:
					hasXGun = true;
					player_ship.addBehaviour(new BlasterGunBehaviour());
					break;
				case ITEM_HARPOON_GUN:
					hasXGun = true;
					player_ship.addBehaviour(new BasicGunBehaviour(0,14,8,6,-3,1));
					player_ship.addBehaviour(new BasicGunBehaviour(0,14,8,6,3,1));
					break;
				case ITEM_PRISM_GUN:
					hasXGun = true;
					player_ship.addBehaviour(new BasicGunBehaviour(1,14,8,5));
					break;
				case ITEM_VORTEX_CANNON:
					hasXGun = true;
					player_ship.addBehaviour(new VortexGunBehaviour());
					break;
				case ITEM_WAVE_BEAM:
					hasXGun = true;
					player_ship.addBehaviour(new BasicGunBehaviour(3,14,3,5,3));
					break;
				case ITEM_TWIN_CANNON:
					hasXGun = true;
					player_ship.addBehaviour(new BasicGunBehaviour(4,14,12,4));
					break;
				case ITEM_BLADE_BLASTER:
					hasXGun = true;
					player_ship.addBehaviour(new BasicGunBehaviour(5,14,16,6));
					break;
				case ITEM_MEGA_CANNON:
					hasOGun = true;
					player_ship.addBehaviour(new AutoGunBehaviour(6,14,30,2,30));
					break;
				case ITEM_BASIC_CANNON_TRIPPLE:
					hasXGun = true;
					player_ship.addBehaviour(new BasicGunBehaviour(1,13,2,4,-2,1));
					player_ship.addBehaviour(new BasicGunBehaviour(1,13,2,4,0,1));
					player_ship.addBehaviour(new BasicGunBehaviour(1,13,2,4,2,1));
					break;
				case ITEM_ENERGY_CANNON_TWIN:
					hasXGun = true;
					player_ship.addBehaviour(new BasicGunBehaviour(2,13,4,3,-1,1));
					player_ship.addBehaviour(new BasicGunBehaviour(2,13,4,3,1,1));
					break;
				case ITEM_FLAME_CANNON_BOMB:
					hasXGun = true;
					player_ship.addBehaviour(new BasicGunBehaviour(0,13,4,0,4,1));
					player_ship.addBehaviour(new BasicGunBehaviour(0,13,4,-1,4,1));
					player_ship.addBehaviour(new BasicGunBehaviour(0,13,4,1,4,1));
					break;
				case ITEM_HEAT_MISSILES:
					hasOGun = true;
					player_ship.addBehaviour(new HomingGunBehaviour(3,13,10,3,20));
					break;
				case ITEM_MICRO_SWARM:
					hasOGun = true;
					player_ship.addBehaviour(new RandomGunBehaviour(4,13,1,6,1));
					break;
				case ITEM_V_BLASTER:
					hasXGun = true;
					player_ship.addBehaviour(new BlasterGunBehaviour());
					player_ship.addBehaviour(new BlasterGunBehaviour());
					break;
				case ITEM_HARPOON_REPEATER:
					hasOGun = true;
					player_ship.addBehaviour(new AutoGunBehaviour(0,14,1,6,3));
					break;
				case ITEM_PRISM_BOMB:
					hasXGun = true;
					player_ship.addBehaviour(new BasicGunBehaviour(1,14,8,0,-3,1));
					player_ship.addBehaviour(new BasicGunBehaviour(1,14,8,0,3,1));
					break;
				case ITEM_VORTEX_REACTOR:
					hasXGun = true;
					player_ship.addBehaviour(new VortexGunBehaviour(true));
					break;
				case ITEM_FORCE_BEAM:
					hasOGun = true;
					player_ship.addBehaviour(new AutoGunBehaviour(6,13,4,7,2));
					break;
				case ITEM_QUAD_CANNON:
					hasXGun = true;
					player_ship.addBehaviour(new BasicGunBehaviour(1,13,2,4,-2,1));
					player_ship.addBehaviour(new BasicGunBehaviour(1,13,2,4,-1,1));
					player_ship.addBehaviour(new BasicGunBehaviour(1,13,2,4,1,1));
					player_ship.addBehaviour(new BasicGunBehaviour(1,13,2,4,2,1));
					break;
				case ITEM_BLADE_TRIO:
					hasXGun = true;
					player_ship.addBehaviour(new BasicGunBehaviour(5,14,2,8,0,1));
					player_ship.addBehaviour(new BasicGunBehaviour(5,14,2,8,-3,1));
					player_ship.addBehaviour(new BasicGunBehaviour(5,14,2,8,3,1));
					break;
				case ITEM_MEGA_ULTRA_CANNON:
					hasOGun = true;
					player_ship.addBehaviour(new AutoGunBehaviour(6,14,999,2,30));
					break;
				// Offsets are relative to orbit: up is (0,-15), down (0,15), left (-20,0), right
				// (20,0). The LR and UD kinds use the five-argument form with two offsets, and the
				// circling kinds pass 0.1f. The F kinds add DroneFireBehaviour(20,0) and the T
				// kinds DroneFireBehaviour(20,1) on top of the same movement.
				case ITEM_DRONE_U:
					Entity droneU = new Entity(8,8);
					droneU.addRenderer(new SmallSpriteRenderer());
					droneU.tilex=7;
					droneU.tiley=43;
					droneU.dammage=10;
					droneU.addBehaviour(new OrbitBehaviour(orbit,0,-15,0f));
					playerBullets.Add(droneU);
					break;
				case ITEM_DRONE_D:
					Entity droneD = new Entity(8,8);
					droneD.addRenderer(new SmallSpriteRenderer());
					droneD.tilex=7;
					droneD.tiley=43;
					droneD.dammage=10;
					droneD.addBehaviour(new OrbitBehaviour(orbit,0,15,0f));
					playerBullets.Add(droneD);
					break;
				case ITEM_DRONE_L:
					Entity droneL = new Entity(8,8);
					droneL.addRenderer(new SmallSpriteRenderer());
					droneL.tilex=7;
					droneL.tiley=43;
					droneL.dammage=10;
					droneL.addBehaviour(new OrbitBehaviour(orbit,-20,0,0f));
					playerBullets.Add(droneL);
					break;
				case ITEM_DRONE_R:
					Entity droneR = new Entity(8,8);
					droneR.addRenderer(new SmallSpriteRenderer());
					droneR.tilex=7;
					droneR.tiley=43;
					droneR.dammage=10;
					droneR.addBehaviour(new OrbitBehaviour(orbit,20,0,0f));
					playerBullets.Add(droneR);
					break;
				case ITEM_DRONE_LR:
					Entity droneLR = new Entity(8,8);
					droneLR.addRenderer(new SmallSpriteRenderer());
					droneLR.tilex=8;
					droneLR.tiley=43;
					droneLR.dammage=10;
					droneLR.addBehaviour(new OrbitBehaviour(orbit,-15,0,15,0));
					playerBullets.Add(droneLR);
					break;
				case ITEM_DRONE_UD:
					Entity droneUD = new Entity(8,8);
					droneUD.addRenderer(new SmallSpriteRenderer());
					droneUD.tilex=8;
					droneUD.tiley=43;
					droneUD.dammage=10;
					droneUD.addBehaviour(new OrbitBehaviour(orbit,0,-15,0,15));
					playerBullets.Add(droneUD);
					break;
				case ITEM_DRONE_O:
					Entity droneO = new Entity(8,8);
					droneO.addRenderer(new SmallSpriteRenderer());
					droneO.tilex=8;
					droneO.tiley=43;
					droneO.dammage=10;
					droneO.addBehaviour(new OrbitBehaviour(orbit,-15,-15,0.1f));
					playerBullets.Add(droneO);
					break;
					
				case ITEM_DRONE_F_U:
					Entity droneFU = new Entity(8,8);
					droneFU.addRenderer(new SmallSpriteRenderer());
					droneFU.tilex=9;
					droneFU.tiley=43;
					droneFU.dammage=10;
					droneFU.addBehaviour(new OrbitBehaviour(orbit,0,-15,0f));
					droneFU.addBehaviour(new DroneFireBehaviour(20,0));
					playerBullets.Add(droneFU);
					break;
				case ITEM_DRONE_F_D:
					Entity droneFD = new Entity(8,8);
					droneFD.addRenderer(new SmallSpriteRenderer());
					droneFD.tilex=9;
					droneFD.tiley=43;
					droneFD.dammage=10;
					droneFD.addBehaviour(new OrbitBehaviour(orbit,0,15,0f));
					droneFD.addBehaviour(new DroneFireBehaviour(20,0));
					playerBullets.Add(droneFD);
					break;
				case ITEM_DRONE_F_L:
					Entity droneFL = new Entity(8,8);
					droneFL.addRenderer(new SmallSpriteRenderer());
					droneFL.tilex=9;
					droneFL.tiley=43;
					droneFL.dammage=10;
					droneFL.addBehaviour(new OrbitBehaviour(orbit,-20,0,0f));
					droneFL.addBehaviour(new DroneFireBehaviour(20,0));
					playerBullets.Add(droneFL);
					break;
				case ITEM_DRONE_F_R:
					Entity droneFR = new Entity(8,8);
					droneFR.addRenderer(new SmallSpriteRenderer());
					droneFR.tilex=9;
					droneFR.tiley=43;
					droneFR.dammage=10;
					droneFR.addBehaviour(new OrbitBehaviour(orbit,20,0,0f));
					droneFR.addBehaviour(new DroneFireBehaviour(20,0));
					playerBullets.Add(droneFR);
					break;
				case ITEM_DRONE_F_LR:
					Entity droneFLR = new Entity(8,8);
					droneFLR.addRenderer(new SmallSpriteRenderer());
					droneFLR.tilex=10;
					droneFLR.tiley=43;
					droneFLR.dammage=10;
					droneFLR.addBehaviour(new OrbitBehaviour(orbit,-15,0,15,0));
					droneFLR.addBehaviour(new DroneFireBehaviour(20,0));
					playerBullets.Add(droneFLR);
					break;
				case ITEM_DRONE_F_UD:
					Entity droneFUD = new Entity(8,8);
					droneFUD.addRenderer(new SmallSpriteRenderer());
					droneFUD.tilex=10;
					droneFUD.tiley=43;
					droneFUD.dammage=10;
					droneFUD.addBehaviour(new OrbitBehaviour(orbit,0,-15,0,15));
					droneFUD.addBehaviour(new DroneFireBehaviour(20,0));
					playerBullets.Add(droneFUD);
					break;
				case ITEM_DRONE_F_O:
					Entity droneFO = new Entity(8,8);
					droneFO.addRenderer(new SmallSpriteRenderer());
					droneFO.tilex=10;
					droneFO.tiley=43;
					droneFO.dammage=10;
					droneFO.addBehaviour(new OrbitBehaviour(orbit,-15,-15,0.1f));
					droneFO.addBehaviour(new DroneFireBehaviour(20,0));
					playerBullets.Add(droneFO);
					break;
				
				case ITEM_DRONE_T_U:
					Entity droneTU = new Entity(8,8);
					droneTU.addRenderer(new SmallSpriteRenderer());
					droneTU.tilex=7;
					droneTU.tiley=44;
					droneTU.dammage=10;
					droneTU.addBehaviour(new OrbitBehaviour(orbit,0,-15,0f));
					droneTU.addBehaviour(new DroneFireBehaviour(20,1));
					playerBullets.Add(droneTU);
					break;
				case ITEM_DRONE_T_D:
					Entity droneTD = new Entity(8,8);
					droneTD.addRenderer(new SmallSpriteRenderer());
					droneTD.tilex=7;
					droneTD.tiley=44;
					droneTD.dammage=10;
					droneTD.addBehaviour(new OrbitBehaviour(orbit,0,15,0f));
					droneTD.addBehaviour(new DroneFireBehaviour(20,1));
					playerBullets.Add(droneTD);
					break;
				case ITEM_DRONE_T_L:
					Entity droneTL = new Entity(8,8);
					droneTL.addRenderer(new SmallSpriteRenderer());
					droneTL.tilex=7;
					droneTL.tiley=44;
					droneTL.dammage=10;
					droneTL.addBehaviour(new OrbitBehaviour(orbit,-20,0,0f));
					droneTL.addBehaviour(new DroneFireBehaviour(20,1));
					playerBullets.Add(droneTL);
					break;
				case ITEM_DRONE_T_R:
					Entity droneTR = new Entity(8,8);
					droneTR.addRenderer(new SmallSpriteRenderer());
					droneTR.tilex=7;
					droneTR.tiley=44;
					droneTR.dammage=10;
					droneTR.addBehaviour(new OrbitBehaviour(orbit,20,0,0f));
					droneTR.addBehaviour(new DroneFireBehaviour(20,1));
					playerBullets.Add(droneTR);
					break;
				case ITEM_DRONE_T_LR:
					Entity droneTLR = new Entity(8,8);
					droneTLR.addRenderer(new SmallSpriteRenderer());
					droneTLR.tilex=8;
					droneTLR.tiley=44;
					droneTLR.dammage=10;
					droneTLR.addBehaviour(new OrbitBehaviour(orbit,-15,0,15,0));
					droneTLR.addBehaviour(new DroneFireBehaviour(20,1));
					playerBullets.Add(droneTLR);
					break;
				case ITEM_DRONE_T_UD:
					Entity droneTUD = new Entity(8,8);
					droneTUD.addRenderer(new SmallSpriteRenderer());
					droneTUD.tilex=9;
					droneTUD.tiley=44;
					droneTUD.dammage=10;
					droneTUD.addBehaviour(new OrbitBehaviour(orbit,0,-15,0,15));
					droneTUD.addBehaviour(new DroneFireBehaviour(20,1));
					playerBullets.Add(droneTUD);
					break;
				case ITEM_DRONE_T_O:
					Entity droneTO = new Entity(8,8);
					droneTO.addRenderer(new SmallSpriteRenderer());
					droneTO.tilex=10;
					droneTO.tiley=44;
					droneTO.dammage=10;
					droneTO.addBehaviour(new OrbitBehaviour(orbit,-20,-20,0.1f));
					droneTO.addBehaviour(new DroneFireBehaviour(20,1));
					playerBullets.Add(droneTO);
					break;
			}
		}
		
		/// <summary>
		/// The item catalog, indexed by id. Slots with no item stay null, so code that scans ranges
		/// checks for null.
		/// </summary>
		public InventoryItem[] all;
		/// <summary>
		/// Each entry's id equals its index. val is the buy price. The balance check in
		/// setUpCrafting takes half of it as the sell price.
		/// </summary>
		private void populateAllItems() {
			all = new InventoryItem[200];
			all[0] = new InventoryItem(0,2,"SCRAP METAL","A pile of scrap metal, good for crafting.",5,1);
			all[1] = new InventoryItem(1,2,"scrap plastic","A pile of plastic shards.",5,1);
			all[2] = new InventoryItem(2,2,"circuit parts","Some circuit fragments.",5,1);
			all[3] = new InventoryItem(3,2,"logic cell","A single logic cell.",5,1);
			all[4] = new InventoryItem(4,2,"weapon parts","Some old weapon parts.",5,1);
			all[5] = new InventoryItem(5,2,"loading tube","A weapon's loading mechanism.",5,1);
			all[6] = new InventoryItem(6,2,"STEEL PLATE","a sheet of steel plate",10,1);
			all[7] = new InventoryItem(7,2,"plastic sheet","a sheet of plastic",10,1);
			all[8] = new InventoryItem(8,2,"processor","a processsor for a computer",10,1);
			all[9] = new InventoryItem(9,2,"fpga","a blank fpga ready for programming",10,1);
			all[10] = new InventoryItem(10,2,"cannon","a powerful weapon component",10,1);
			all[11] = new InventoryItem(11,2,"long sight","a sight for a precision weapon",10,1);
			all[12] = new InventoryItem(12,2,"TITANIUM","a sheet of pure titanium",25,1);
			all[13] = new InventoryItem(13,2,"NEOCOMPOSITE","a sheet of pure neocomposite",25,1);
			all[14] = new InventoryItem(14,2,"FLIGHT COMPUTER","a whole flight computer",25,1);
			all[15] = new InventoryItem(15,2,"AI CORE","a working, thinking ai core",25,1);
			all[16] = new InventoryItem(16,2,"BLAST CHAMBER","a powerful weapon component",25,1);
			all[17] = new InventoryItem(17,2,"FAST LOADER","a fast loading weapon component",25,1);
			all[18] = new InventoryItem(18,2,"UNKNOWN METAL","a strange but strong metal",90,1);
			all[19] = new InventoryItem(19,2,"UNKNOWN SYNTH","a strange but strong plastic",90,1);
			all[20] = new InventoryItem(20,2,"UNKNOWN CPU","a strange but powerful cpu",90,1);
			all[21] = new InventoryItem(21,2,"LIVING BRAIN","a living brain! what is it for?",90,1);
			all[22] = new InventoryItem(22,2,"HYPER WEAPON","a very powerful weapon component",90,1);
			all[23] = new InventoryItem(23,2,"AUTO AIM","a quick lock aim circuit",90,1);
			all[24] = new InventoryItem(24,2,"energy crystal","crystaline energy power source",10,1);
			all[25] = new InventoryItem(25,2,"focus lens","a lens for focusing energy",10,1);
			all[26] = new InventoryItem(26,2,"laser refractor","a crystal for beam refraction",10,1);
			all[27] = new InventoryItem(27,2,"missile hull","empty missile casings",10,1);
			all[28] = new InventoryItem(28,2,"metal rods","long metal rods",10,1);
			all[29] = new InventoryItem(29,2,"fuel cell","a powerful source of heat energy",10,1);
			all[51] = new InventoryItem(51,2,"MEGA COMPUTER","the computer from a megaship",1000,1);
			all[52] = new InventoryItem(52,2,"MEGA WEAPON","the weapon from a megaship",1000,1);
			all[53] = new InventoryItem(53,2,"MEGA AI","the ai core from a megaship",1000,1);
			all[54] = new InventoryItem(54,2,"MEGA SHIELD","the shield generator from a megaship",1000,1);
			all[55] = new InventoryItem(55,2,"MEGA ARMOR","some armor plating from a megaship",1000,1);
			all[60] = new InventoryItem(60,3,"minerals","some valuable minerals, sell them",10,1);
			all[61] = new InventoryItem(61,3,"salvage","some salvage, sell it",100,1);
			all[62] = new InventoryItem(62,3,"cargo","some lost cargo, sell it",100,1);
			all[63] = new InventoryItem(63,3,"secrets","data chip containing secrets, sell it",200,1);
			all[64] = new InventoryItem(64,3,"gems","expensive gems, sell them",200,1);
			all[65] = new InventoryItem(65,3,"rare plants","alien plants, sell them",200,1);
			all[66] = new InventoryItem(66,3,"gold","some gold bars, sell them",300,1);
			all[67] = new InventoryItem(67,3,"data","a data disk, sell it",300,1);
			all[68] = new InventoryItem(68,3,"platinum","a bar of platinum, sell it",300,1);
			all[69] = new InventoryItem(69,3,"palladium","a bar of palladium, sell it",500,1);
			all[70] = new InventoryItem(70,3,"unknown gems","a bag of unknown gems, very valuable",800,1);
			all[71] = new InventoryItem(71,3,"shield restore","a single use item, will restore shields automatically",3000,1);

			all[0+100] = new InventoryItem(0+100,1,"Defend Drone U","A drone that follows above the craft.",100,1);
			all[1+100] = new InventoryItem(1+100,1,"Defend Drone D","A drone that follows below the craft.",100,1);
			all[2+100] = new InventoryItem(2+100,1,"Defend Drone L","A drone that follows aft of the craft.",100,1);
			all[3+100] = new InventoryItem(3+100,1,"Defend Drone R","A drone that leads ahead of the craft.",100,1);
			all[4+100] = new InventoryItem(4+100,1,"ASTRO Drone LR","A drone that moves aft to fore.",400,1);
			all[5+100] = new InventoryItem(5+100,1,"ASTRO Drone UD","A drone that moves up and down.",400,1);
			all[6+100] = new InventoryItem(6+100,1,"ASTRO Drone C","A drone that orbits in a circle.",400,1);

			all[7+100] = new InventoryItem(7+100,1,"Assault Drone U","Shooting drone that follows above the craft.",800,1);
			all[8+100] = new InventoryItem(8+100,1,"Assault Drone D","Shooting drone that follows below the craft.",800,1);
			all[9+100] = new InventoryItem(9+100,1,"Assault Drone L","Shooting drone that follows aft of the craft.",800,1);
			all[10+100] = new InventoryItem(10+100,1,"Assault Drone R","Shooting drone that leads ahead of the craft.",800,1);
			all[11+100] = new InventoryItem(11+100,1,"SATURN Drone LR","Shooting drone that moves aft to fore.",800,1);
			all[12+100] = new InventoryItem(12+100,1,"SATURN Drone UD","Shooting drone that moves up and down.",800,1);
			all[13+100] = new InventoryItem(13+100,1,"SATURN Drone C","Shooting drone that orbits in a circle.",1600,1);

			all[14+100] = new InventoryItem(14+100,1,"Attack Drone U","Shoots twin cannons and follows above the craft.",6000,1);
			all[15+100] = new InventoryItem(15+100,1,"Attack Drone D","Shoots twin cannons and follows below the craft.",6000,1);
			all[16+100] = new InventoryItem(16+100,1,"Attack Drone L","Shoots twin cannons and follows aft of the craft.",6000,1);
			all[17+100] = new InventoryItem(17+100,1,"Attack Drone R","Shoots twin cannons and leads ahead of the craft.",6000,1);
			all[18+100] = new InventoryItem(18+100,1,"Hyper Drone LR","Shoots twin cannons and moves aft to fore.",10000,1);
			all[19+100] = new InventoryItem(19+100,1,"Hyper Drone UD","Shoots twin cannons and moves up and down.",10000,1);
			all[20+100] = new InventoryItem(20+100,1,"Hyper Drone C","Shoots twin cannons and orbits in a circle.",10000,1);
			
			all[40+100] = new InventoryItem(40+100,1,"BASIC CANNON","A basic projectile weapon, low damage.",300,1);
			all[41+100] = new InventoryItem(41+100,1,"energy cannon","a basic cannon with better damage",400,1);
			all[42+100] = new InventoryItem(42+100,1,"flame cannon","a rapid fire flame weapon, but weak",400,1);
			all[43+100] = new InventoryItem(43+100,1,"missiles","slow rate of fire but high damage",400,1);
			all[44+100] = new InventoryItem(44+100,1,"micro missiles","many small missiles, low damage per missile",500,1);
			
			all[45+100] = new InventoryItem(45+100,1,"blaster","high damage energy weapon",500,1);

			all[46+100] = new InventoryItem(46+100,1,"harpoon gun","low damage but pushes enemies",500,1);
			all[47+100] = new InventoryItem(47+100,1,"prism gun","unusual alien weapon with triangular beam",560,1);
			all[48+100] = new InventoryItem(48+100,1,"vortex cannon","medium damage, pulls enemies in",560,1);

			all[49+100] = new InventoryItem(49+100,1,"wave beam","short range semi auto energy weapon",600,1);
			all[50+100] = new InventoryItem(50+100,1,"twin cannon","a twin shot weapon with medium damage",600,1);

			all[51+100] = new InventoryItem(51+100,1,"blade blaster","fires a pointed blade disk",700,1);

			all[52+100] = new InventoryItem(52+100,1,"mega cannon","fires huge bullets, does high damage",1600,1);
			

			all[53+100] = new InventoryItem(53+100,1,"basic triple","a three way basic cannon",4000,1);
			all[54+100] = new InventoryItem(54+100,1,"energy twin","fires a pair of energy bolts",4000,1);
			all[55+100] = new InventoryItem(55+100,1,"flame bomb","fires flame bombs downward",4000,1);

			all[56+100] = new InventoryItem(56+100,1,"heat missiles","missiles that track a target",4500,1);
			all[57+100] = new InventoryItem(57+100,1,"micro swarm","micro missiles that fire randomly",2600,1);

			all[58+100] = new InventoryItem(58+100,1,"v blaster","fires blaster bolts diagonally",6500,1);

			all[59+100] = new InventoryItem(59+100,1,"harpoon repeater","rapid fire harpoon weapon",8500,1);
			all[60+100] = new InventoryItem(60+100,1,"prism bomb","fires prism gun projectiles laterally",9000,1);

			all[61+100] = new InventoryItem(61+100,1,"vortex reactor","a vortex weapon that fires bullets",12200,1);
			
			all[62+100] = new InventoryItem(62+100,1,"force beam","medium range semi auto energy weapon",18800,1);
			all[63+100] = new InventoryItem(63+100,1,"quad canon","a quad shot weapon with medium damage",20000,1);
			
			all[64+100] = new InventoryItem(64+100,1,"blade trio","fires a trio of blade disks",30000,1);
			
			all[65+100] = new InventoryItem(65+100,1,"ultra cannon","giant bullets that kill anything",90000,1);			
		}
		/// <summary>
		/// Attaches recipes built from dupe copies whose count is the quantity required. Some
		/// weapon recipes include other weapons, for example, energy cannon needs a basic cannon,
		/// so crafting them uses up the lower weapon. Must run after populateAllItems.
		/// </summary>
		public void setUpCrafting() {
			all[100].addToCraftList(all[0].dupe(8));
			all[100].addToCraftList(all[2].dupe(3));
			all[100].addToCraftList(all[3].dupe(2));

			all[101].addToCraftList(all[0].dupe(8));
			all[101].addToCraftList(all[2].dupe(3));
			all[101].addToCraftList(all[3].dupe(2));

			all[102].addToCraftList(all[0].dupe(8));
			all[102].addToCraftList(all[2].dupe(3));
			all[102].addToCraftList(all[3].dupe(2));

			all[103].addToCraftList(all[0].dupe(8));
			all[103].addToCraftList(all[2].dupe(3));
			all[103].addToCraftList(all[3].dupe(2));

			all[104].addToCraftList(all[0].dupe(20));
			all[104].addToCraftList(all[2].dupe(15));
			all[104].addToCraftList(all[3].dupe(12));
			all[104].addToCraftList(all[8].dupe(1));

			all[105].addToCraftList(all[0].dupe(20));
			all[105].addToCraftList(all[2].dupe(15));
			all[105].addToCraftList(all[3].dupe(12));
			all[105].addToCraftList(all[8].dupe(1));

			all[106].addToCraftList(all[0].dupe(20));
			all[106].addToCraftList(all[2].dupe(15));
			all[106].addToCraftList(all[3].dupe(12));
			all[106].addToCraftList(all[9].dupe(1));


			all[107].addToCraftList(all[6].dupe(8));
			all[107].addToCraftList(all[8].dupe(3));
			all[107].addToCraftList(all[3].dupe(16));
			all[107].addToCraftList(all[4].dupe(3));

			all[108].addToCraftList(all[6].dupe(8));
			all[108].addToCraftList(all[8].dupe(3));
			all[108].addToCraftList(all[3].dupe(16));
			all[108].addToCraftList(all[4].dupe(3));

			all[109].addToCraftList(all[6].dupe(8));
			all[109].addToCraftList(all[8].dupe(3));
			all[109].addToCraftList(all[3].dupe(16));
			all[109].addToCraftList(all[4].dupe(3));

			all[110].addToCraftList(all[6].dupe(8));
			all[110].addToCraftList(all[8].dupe(3));
			all[110].addToCraftList(all[3].dupe(16));
			all[110].addToCraftList(all[4].dupe(3));

			all[111].addToCraftList(all[6].dupe(20));
			all[111].addToCraftList(all[8].dupe(15));
			all[111].addToCraftList(all[3].dupe(12));
			all[111].addToCraftList(all[9].dupe(8));
			all[111].addToCraftList(all[10].dupe(1));
			all[111].addToCraftList(all[4].dupe(3));


			all[112].addToCraftList(all[6].dupe(20));
			all[112].addToCraftList(all[8].dupe(15));
			all[112].addToCraftList(all[3].dupe(12));
			all[112].addToCraftList(all[9].dupe(8));
			all[112].addToCraftList(all[10].dupe(1));
			all[112].addToCraftList(all[4].dupe(3));

			all[113].addToCraftList(all[6].dupe(20));
			all[113].addToCraftList(all[8].dupe(20));
			all[113].addToCraftList(all[15].dupe(1));
			all[113].addToCraftList(all[10].dupe(1));
			all[113].addToCraftList(all[4].dupe(3));

			all[114].addToCraftList(all[12].dupe(25));
			all[114].addToCraftList(all[15].dupe(6));
			all[114].addToCraftList(all[14].dupe(6));
			all[114].addToCraftList(all[10].dupe(8));
			all[114].addToCraftList(all[16].dupe(16));

			all[115].addToCraftList(all[12].dupe(25));
			all[115].addToCraftList(all[15].dupe(6));
			all[115].addToCraftList(all[14].dupe(6));
			all[115].addToCraftList(all[10].dupe(8));
			all[115].addToCraftList(all[16].dupe(16));

			all[116].addToCraftList(all[12].dupe(25));
			all[116].addToCraftList(all[15].dupe(6));
			all[116].addToCraftList(all[14].dupe(6));
			all[116].addToCraftList(all[10].dupe(8));
			all[116].addToCraftList(all[16].dupe(16));

			all[117].addToCraftList(all[12].dupe(25));
			all[117].addToCraftList(all[15].dupe(6));
			all[117].addToCraftList(all[14].dupe(6));
			all[117].addToCraftList(all[10].dupe(8));
			all[117].addToCraftList(all[16].dupe(16));

			all[118].addToCraftList(all[12].dupe(50));
			all[118].addToCraftList(all[15].dupe(16));
			all[118].addToCraftList(all[14].dupe(6));
			all[118].addToCraftList(all[10].dupe(8));
			all[118].addToCraftList(all[16].dupe(16));

			all[119].addToCraftList(all[12].dupe(50));
			all[119].addToCraftList(all[15].dupe(16));
			all[119].addToCraftList(all[14].dupe(6));
			all[119].addToCraftList(all[10].dupe(8));
			all[119].addToCraftList(all[16].dupe(16));

			all[120].addToCraftList(all[12].dupe(60));
			all[120].addToCraftList(all[21].dupe(1));
			all[120].addToCraftList(all[20].dupe(4));
			all[120].addToCraftList(all[10].dupe(8));
			all[120].addToCraftList(all[16].dupe(16));

			all[140].addToCraftList(all[0].dupe(10));
			all[140].addToCraftList(all[4].dupe(4));
			all[140].addToCraftList(all[5].dupe(2));

			all[141].addToCraftList(all[140].dupe(1));
			all[141].addToCraftList(all[3].dupe(4));
			all[141].addToCraftList(all[2].dupe(6));
			all[141].addToCraftList(all[24].dupe(1));

			all[142].addToCraftList(all[140].dupe(1));
			all[142].addToCraftList(all[29].dupe(1));

			all[143].addToCraftList(all[0].dupe(12));
			all[143].addToCraftList(all[4].dupe(4));
			all[143].addToCraftList(all[5].dupe(6));
			all[143].addToCraftList(all[27].dupe(6));

			all[144].addToCraftList(all[143].dupe(1));
			all[144].addToCraftList(all[17].dupe(1));
			all[144].addToCraftList(all[9].dupe(1));
			all[144].addToCraftList(all[3].dupe(24));

			all[145].addToCraftList(all[7].dupe(8));
			all[145].addToCraftList(all[0].dupe(18));
			all[145].addToCraftList(all[10].dupe(1));
			all[145].addToCraftList(all[5].dupe(5));

			all[146].addToCraftList(all[0].dupe(26));
			all[146].addToCraftList(all[9].dupe(2));
			all[146].addToCraftList(all[10].dupe(2));
			all[146].addToCraftList(all[5].dupe(5));

			all[147].addToCraftList(all[0].dupe(26));
			all[147].addToCraftList(all[9].dupe(2));
			all[147].addToCraftList(all[26].dupe(2));
			all[147].addToCraftList(all[5].dupe(5));

			all[148].addToCraftList(all[12].dupe(6));
			all[148].addToCraftList(all[16].dupe(1));
			all[148].addToCraftList(all[29].dupe(6));
			all[148].addToCraftList(all[14].dupe(4));

			all[149].addToCraftList(all[12].dupe(12));
			all[149].addToCraftList(all[26].dupe(4));
			all[149].addToCraftList(all[24].dupe(6));

			all[150].addToCraftList(all[12].dupe(20));
			all[150].addToCraftList(all[16].dupe(4));
			all[150].addToCraftList(all[17].dupe(2));
			all[150].addToCraftList(all[29].dupe(5));

			all[151].addToCraftList(all[12].dupe(16));
			all[151].addToCraftList(all[13].dupe(4));
			all[151].addToCraftList(all[0].dupe(40));
			all[151].addToCraftList(all[11].dupe(4));

			all[152].addToCraftList(all[13].dupe(6));
			all[152].addToCraftList(all[12].dupe(20));
			all[152].addToCraftList(all[52].dupe(1));
			all[152].addToCraftList(all[24].dupe(3));
			all[152].addToCraftList(all[25].dupe(6));

			all[153].addToCraftList(all[140].dupe(3));
			all[153].addToCraftList(all[12].dupe(30));
			all[153].addToCraftList(all[14].dupe(3));
			all[153].addToCraftList(all[66].dupe(2));

			all[154].addToCraftList(all[141].dupe(2));
			all[154].addToCraftList(all[12].dupe(20));
			all[154].addToCraftList(all[24].dupe(4));
			all[154].addToCraftList(all[25].dupe(4));

			all[155].addToCraftList(all[12].dupe(20));
			all[155].addToCraftList(all[142].dupe(2));
			all[155].addToCraftList(all[29].dupe(8));
			all[155].addToCraftList(all[15].dupe(3));

			all[156].addToCraftList(all[143].dupe(1));
			all[156].addToCraftList(all[12].dupe(25));
			all[156].addToCraftList(all[14].dupe(6));
			all[156].addToCraftList(all[15].dupe(2));

			all[157].addToCraftList(all[144].dupe(1));
			all[157].addToCraftList(all[12].dupe(16));
			all[157].addToCraftList(all[14].dupe(20));
			all[157].addToCraftList(all[23].dupe(1));

			all[158].addToCraftList(all[145].dupe(2));
			all[158].addToCraftList(all[12].dupe(20));
			all[158].addToCraftList(all[29].dupe(6));
			all[158].addToCraftList(all[25].dupe(4));

			all[159].addToCraftList(all[146].dupe(4));
			all[159].addToCraftList(all[12].dupe(30));
			all[159].addToCraftList(all[17].dupe(8));
			all[159].addToCraftList(all[11].dupe(2));
			all[159].addToCraftList(all[4].dupe(30));

			all[160].addToCraftList(all[147].dupe(2));
			all[160].addToCraftList(all[12].dupe(20));
			all[160].addToCraftList(all[18].dupe(3));
			all[160].addToCraftList(all[15].dupe(10));
			all[160].addToCraftList(all[26].dupe(8));

			all[161].addToCraftList(all[18].dupe(12));
			all[161].addToCraftList(all[20].dupe(10));
			all[161].addToCraftList(all[28].dupe(40));
			all[161].addToCraftList(all[24].dupe(20));

			all[162].addToCraftList(all[18].dupe(15));
			all[162].addToCraftList(all[19].dupe(18));
			all[162].addToCraftList(all[70].dupe(15));

			all[163].addToCraftList(all[150].dupe(4));
			all[163].addToCraftList(all[18].dupe(22));
			all[163].addToCraftList(all[20].dupe(8));
			all[163].addToCraftList(all[19].dupe(26));

			all[164].addToCraftList(all[151].dupe(3));
			all[164].addToCraftList(all[18].dupe(35));
			all[164].addToCraftList(all[14].dupe(25));
			all[164].addToCraftList(all[0].dupe(90));

			all[165].addToCraftList(all[152].dupe(1));
			all[165].addToCraftList(all[21].dupe(1));
			all[165].addToCraftList(all[55].dupe(15));
			all[165].addToCraftList(all[51].dupe(6));

			// Logs pricing outliers to the console. Crafting cost is the sum of part price times
			// count plus 30% of the item's price as a fee. For example, drone 100 costs 8*5 + 3*5
			// + 2*5 + 30 = 95 against 100, so nothing is printed. The flame cannon costs 300 + 10
			// + 120 = 430 against 400, so it is reported as cheaper to buy.
			for(int i=0;i<200;i++) {
				InventoryItem item = all[i];
				if(item==null) continue;
				if(item.toCraft!=null && item.toCraft.Count!=0) {
					int cost = 0;
					foreach(InventoryItem part in item.toCraft) {
						cost += part.val*part.count;
					}
					cost += item.val*3/10;
					if(cost>item.val)
						Console.WriteLine("EB: "+item.name+" - It can be bought for "+item.val+" and crafted for "+cost+".");
					if(cost<item.val/2)
						Console.WriteLine("EB: "+item.name+" - It can be crafted for "+cost+" and sold for "+(item.val/2)+".");
				}
			}
		}
		
		/// <summary>
		/// Caches a positive result. Until then every isFullGame call checks the file system again.
		/// </summary>
		private bool isFullGameBool = false;
		private String fullGameFile = "/Documents/FullGamePermission.file";
		
		/// <summary>
		/// Only the existence of the marker file matters; its contents are never read.
		/// </summary>
		public bool isFullGame() {
			if(isFullGameBool) return true;
			else {
				if(System.IO.File.Exists(fullGameFile)) {
					isFullGameBool = true;
				}
				return isFullGameBool;
			}
		}
		
		/// <summary>
		/// Creates the marker file that isFullGame checks for.
		/// </summary>
		public void persistFullGamePersmission() {
			System.IO.File.WriteAllText(fullGameFile,"egg");
		}
		
		private int progressInd=0;
		
		/// <summary>
		/// Draws one full-screen frame of the waiting animation, alternating between two plates
		/// over a background, then sleeps 50 ms. The store flow calls it in its wait loops.
		/// </summary>
		public void progress() {
			console.frameStart();
			plates.rawdraw(0,0,25,console,0, 0, 40, 40);
			if(progressInd++%2==0)
				plates.rawdraw(0,0,26,console,0, 0, 40, 40);
			else
			plates.rawdraw(0,0,27,console,0, 0, 40, 40);
			console.render();
			console.frameEnd();
			System.Threading.Thread.Sleep(50);
		}
		
		/// <summary>
		/// Replaces all open UI with a single error box.
		/// </summary>
		private void iapError(String error) {
			UIContainer.getContainer().flush();
			UIContainer.getContainer().push(new NamedTextBox("Error", error ,0,console.height-32,20,4,this));
		}
		
		/// <summary>
		/// Blocking purchase flow on the calling thread. It fetches product info, then ticket info,
		/// and in each wait loop cancel or abort returns silently and an error shows a message. A
		/// valid ticket on the first product means it was already bought, so the game unlocks
		/// without purchasing. Otherwise it starts the purchase and waits for the dialog to finish.
		/// On success, the unlock is stored in memory and in the marker file, and
		/// EVENT_GAME_UNLOCKED follows the thank-you box.
		/// </summary>
		public void showPleaseBuyScreen() {
			if(isFullGame()) return;
			
			var dialog = new InAppPurchaseDialog();
			dialog.GetProductInfo(null);
			while(!dialog.IsProductInfoComplete) {
				if(dialog.Result == CommonDialogResult.Canceled) { 
					return; 
				}
				if(dialog.Result == CommonDialogResult.Aborted) { 
					return;
				}
				if(dialog.Result == CommonDialogResult.Error) {
					iapError("Sorry, I couldn't access the store.\nPlease try again later!");
					return;
				}
				progress();
			}
			// The info loop can end with a result other than OK, so it is checked again before
			// moving on.
			if(dialog.Result != CommonDialogResult.OK) {
				iapError("Sorry, I couldn't access the store.\nPlease try again later!");
				return;
			}
			
			dialog.GetTicketInfo();
			while(!dialog.IsTicketInfoComplete) {
				if(dialog.Result == CommonDialogResult.Canceled) { 
					return; 
				}
				if(dialog.Result == CommonDialogResult.Aborted) { 
					return;
				}
				if(dialog.Result == CommonDialogResult.Error) {
					iapError("Sorry, I couldn't access the store.\nPlease try again later!");
					return;
				}
				progress();
			}
			if(dialog.Result != CommonDialogResult.OK) {
				iapError("Sorry, I couldn't access the store.\nPlease try again later!");
				return;
			}
			
			if(dialog.ProductList[0].IsTicketValid) {
				UIContainer.getContainer().flush();
				UIContainer.getContainer().push(new NamedTextBox("MivaNia","Oh, you've already bought this game!\nWell...\nThanks again!",0,console.height-32,20,4,this,EVENT_GAME_UNLOCKED));
				isFullGameBool = true;
				persistFullGamePersmission();
				return;
			}
			
			// The first product's label is the item purchased.
			dialog.Purchase(dialog.ProductList[0].Label);

			// Polls only the dialog state here; the result is inspected once the dialog reports
			// Finished.
			while(dialog.State != CommonDialogState.Finished) {
				progress();
			}
			
			if(dialog.Result == CommonDialogResult.Canceled) { 
				return; 
			}
			if(dialog.Result == CommonDialogResult.Aborted) { 
				return;
			}
			if(dialog.Result == CommonDialogResult.Error) {
				iapError("Sorry, I couldn't access the store.\nPlease try again later!");
				return;
			}
			
			UIContainer.getContainer().flush();
			UIContainer.getContainer().push(new NamedTextBox("MivaNia","Hi!\nI'm the game's developer.\nI'd like to Thank you for buying the full game.\nI hope you have fun!",0,console.height-32,20,4,this,EVENT_GAME_UNLOCKED));
			
			isFullGameBool = true;
			
			persistFullGamePersmission();
		}
	}
}
