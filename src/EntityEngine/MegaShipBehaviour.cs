/*
 * Drives a boss ship built from a 20 by 18 grid of 8-pixel tiles in the world's megaship tile map,
 * with four layers per ship. Each frame it drifts toward one of a set of random waypoints and
 * fires from every gun tile according to a mode that changes every 301 frames. The player is hurt
 * by touching live armor, and player bullets wear down armor and turret tiles. Destroying every
 * turret marks the ship dead and drops resources. After that, Perform runs only a sinking,
 * exploding sequence until the wreck leaves the screen.
 */
using System;
using System.Collections.Generic;

namespace EntityEngine
{
	public class MegaShipBehaviour : Behaviour
	{
		private const int MODE_AT_PLAYER = 0;
		private const int MODE_AT_RANDOM = 1;
		private const int MODE_FORWARD = 2;
		private const int MODE_MISSILES = 3;
		private const int LAYER_BASE = 0;
		private const int LAYER_ARMOR = 1;
		private const int LAYER_GUNS = 2;
		private const int LAYER_JETS = 3;
		private int ship = 0;
		/// <summary>
		/// Per-tile hit points for the armor and gun layers, indexed [column, row] like the tile
		/// map.
		/// </summary>
		private float[,] armor = new float[20, 18];
		private float[,] turrets = new float[20, 18];
		
		/// <summary>
		/// Waypoints, with [index, 0] holding x and [index, 1] holding y; they are visited in order
		/// and wrap around.
		/// </summary>
		int[,] mPoints;
		int currentMPoint;
		int numMPoints;
		
		/// <summary>
		/// Frames left to wait at the current waypoint; reset to 100 whenever the ship is away from
		/// it.
		/// </summary>
		int count = 100;
		
		/// <summary>
		/// Live turrets; the ship dies when this reaches zero.
		/// </summary>
		int turretCount = 0;
		
		/// <summary>
		/// Frame counter within the current firing mode.
		/// </summary>
		int activity = 0;
		
		int mode = MODE_AT_PLAYER;
		
		
		public MegaShipBehaviour(World w, int ship, int points)
		{
			this.ship = ship;
			
			mPoints = new int[points, 2];
			
			for(int i = 0; i < points; i ++)
			{
				// Waypoints are random offsets with x in -64..31 and y in -32..31, since the upper
				// bounds are exclusive.
				mPoints[i, 0] = w.r.Next(-64, 32);
				mPoints[i, 1] = w.r.Next(-32, 32);
			}
			
			currentMPoint = 0;
			numMPoints = points;
			
			// Every cell gets armor 5*(ship+1), for example 10 for ship 1, but only cells that
			// hold an armor tile are ever checked.
			for(int i = 0; i < 20; i ++)
				for(int j = 0; j < 18; j ++)
					armor[i, j] = 5 * (ship + 1);
			
			turretCount = 0;
			
			// Layer index ship*4+1+layer selects this ship's block of four layers; for example,
			// ship 0 uses layers 1 to 4 and its guns are on layer 3. Only cells with a gun tile
			// get turret health 10*(ship+1) and count toward turretCount.
			for(int i = 0; i < 20; i ++)
				for(int j = 0; j < 18; j ++)
					if(w.megaship.getTileId(i, j, ship * 4 + 1 + LAYER_GUNS) != 0)
			{
					turrets[i, j] = 10 * (ship + 1);
					turretCount ++;
			}
		}
		
		bool isNearCurrentPoint(Entity e)
		{
			// Near means within 4 pixels on both axes, a square rather than a circle.
			if(Math.Abs(e.x - mPoints[currentMPoint, 0]) < 4 && Math.Abs(e.y - mPoints[currentMPoint, 1]) < 4)
			{
				return true;
			}
		
			return false;
		}
		
		public void Perform(Entity e, World wo, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			if(e.dead)
			{
				// Restarts the explosion sound whenever the previous one has stopped, so it loops
				// while the wreck sinks.
				if(wo.console.explosion.Status == Sce.PlayStation.Core.Audio.SoundStatus.Stopped)
				{
					
					wo.console.playExplosion();
				}
				
				// The wreck sinks one pixel a frame and is removed once e.y passes the console
				// height.
				e.y++;
				
				if(e.y > wo.console.height)
				    removeEntity.Add(e);
				
				// Each base tile has a one in twenty chance per frame of an explosion at its
				// centre, which is the tile origin plus 4.
				for(int i = 0; i < 20; i ++)
				    for(int j = 0; j < 18; j ++)
				    if(wo.megaship.getTileId(i, j, ship * 4 + 1) != 0)
				    if(wo.r.Next(20) == 0)
				       wo.explosion(e.x + i * 8 + 4, e.y + j * 8 + 4);
				
				// Returning here skips movement, firing and collision for the dead ship.
				return;
			}
		
			if(isNearCurrentPoint(e))
			{
				// Counting down from 100 with a post-decrement, the ship rests 101 frames inside
				// the box and advances on the next frame, when count reads -1.
				if(count-- < 0)
				{
				    currentMPoint ++;
				
				    if(currentMPoint >= numMPoints)
				    {
				    	currentMPoint = 0;
				    }
				}
			}else{
				count = 100;
				
				// Atan2 takes the x difference first, so Sin gives the x part and Cos the y part
				// of a unit heading, scaled to half a pixel per frame.
				float theta = (float) Math.Atan2(mPoints[currentMPoint, 0] - e.x, mPoints[currentMPoint, 1] - e.y);
			
			    float xv = (float) Math.Sin(theta) / 2.0f;
			    float yv = (float) Math.Cos(theta) / 2.0f;
			
			    e.x += xv;
			    e.y += yv;
			}
			 
			activity ++;
			
			if(mode == MODE_AT_PLAYER)
			{
			    // activity % 50 above 25 fires on 24 consecutive frames out of every 50 (26 to
			    // 49), with each gun tile shooting at the player on each of those frames.
			    if(activity % 50 > 25)
			    {
				    wo.console.playShoot2();		
				     //shoot at player
				    for(int i = 0; i < 20; i ++)
				        for(int j = 0; j < 18; j ++)
				        if(wo.megaship.getTileId(i, j, ship * 4 + 1 + LAYER_GUNS) != 0)
				        {
				            //This is a weapon!
				            wo.shootBadAt(
				                e.x + i * 8 + 4,
				                e.y + j * 8 + 4,
				                wo.player_ship, ship, ship + 1);
				        }
			    }
			}else if(mode == MODE_AT_RANDOM)
			{
			     // Every 15th frame, each gun fires toward x 0 at a random height below the
			     // console height.
			     if(activity % 15 == 0)
			    {
				    wo.console.playShoot2();		
				    for(int i = 0; i < 20; i ++)
				        for(int j = 0; j < 18; j ++)
				        if(wo.megaship.getTileId(i, j, ship * 4 + 1 + LAYER_GUNS) != 0)
				        {
				            //This is a weapon!
				            wo.shootBadAt(
				                e.x + i * 8 + 4,
				                e.y + j * 8 + 4,
				                0,
				                wo.r.Next(wo.console.height),
				                ship, ship + 1);
				        }
			    }
			}else if(mode == MODE_FORWARD)
			{
			     // Every 15th frame, each gun fires toward x 0 at its own height, so its shots
			     // stay level.
			     if(activity % 15 == 0)
			    {
				    wo.console.playShoot2();		
				    for(int i = 0; i < 20; i ++)
				        for(int j = 0; j < 18; j ++)
				        if(wo.megaship.getTileId(i, j, ship * 4 + 1 + LAYER_GUNS) != 0)
				        {
				            //This is a weapon!
				            wo.shootBadAt(
				                e.x + i * 8 + 4,
				                e.y + j * 8 + 4,
				                0,
				                e.y + j * 8 + 4,
				                ship, ship + 1);
				        }
			    }
			}
			
			// activity resets after reaching 301, so each mode lasts 301 frames. Reaching
			// MODE_MISSILES wraps to MODE_AT_PLAYER, so the cycle is at-player, random, forward.
			if(activity > 300)
			{
				activity = 0;
				mode ++;
				
				if(mode == MODE_MISSILES)
				   mode = MODE_AT_PLAYER;
			}
			
			//Check it against armor layer (for collision!)
			int tx, ty;
			// Converts the player position, relative to the ship's origin, into whole tiles. Floor
			// keeps positions just left of or above the origin negative, for example -0.5 becomes
			// -1 rather than 0, so the bounds check rejects them.
			tx = (int) Math.Floor((wo.player_ship.x - e.x) / 8);
			ty = (int) Math.Floor((wo.player_ship.y - e.y) / 8);
			
			if(tx < 0 ||
			   ty < 0 ||
			   tx > 19 ||
			   ty > 17)
			   {
			   	//OUT OF BOUNDS, DO NOTHING
			   }else{
			
			    // Only armor tiles still present and with health left hurt the player, and the
			    // collision is raised on every frame of overlap.
			    if(armor[tx, ty] > 0 && 
			       wo.megaship.getTileId(tx, ty, ship * 4 + 1 + LAYER_ARMOR) != 0)
			    {
					wo.playerShipCollision();
			    }
			}
			
			//Check player bullets against armor and turret layers
			foreach(Entity bullet in wo.playerBullets)
			{
				// Each bullet is mapped to a tile cell the same way as the player ship.
				tx = (int) Math.Floor((bullet.x - e.x) / 8);
			    ty = (int) Math.Floor((bullet.y - e.y) / 8);
			    
			    // A bullet spent this frame on another enemy hits nothing more.
			    if(bullet.dead ||
			       tx < 0 ||
			       ty < 0 ||
			       tx > 19 ||
			       ty > 17)
			       {
			    	//SPENT OR OUT OF BOUNDS, DO NOTHING
			    }else{
				    // Armor shields its cell first: a turret in the same cell is hit only once
				    // that armor tile is cleared. For example, ship 0's armor of 5 breaks from one
				    // blaster shot of damage 8, since 5 - 8 = -3.
				    if(armor[tx, ty] > 0 && 
				       wo.megaship.getTileId(tx, ty, ship * 4 + 1 + LAYER_ARMOR) != 0)
				    {
						armor[tx, ty] -= bullet.dammage;
						
						if(armor[tx, ty] <= 0)
						{
							// Clearing the tile removes it both from the renderer's layer drawing
							// and from later hit tests, which require a non-zero tile.
							wo.megaship.setTileId(tx, ty, ship * 4 + 1 + LAYER_ARMOR, 0);
							wo.explosion(bullet);
						}
						
						// The bullet is spent whether or not the tile broke.
						bullet.dead = true;
				    }else if(turrets[tx, ty] > 0 && 
				       wo.megaship.getTileId(tx, ty, ship * 4 + 1 + LAYER_GUNS) != 0)
				    {
						turrets[tx, ty] -= bullet.dammage;
						
						if(turrets[tx, ty] <= 0)
						{
							wo.megaship.setTileId(tx, ty, ship * 4 + 1 + LAYER_GUNS, 0);
							wo.explosion(bullet);
							// turretCount falls only when a turret tile is cleared, so the ship
							// dies with its last gun.
							turretCount --;
							
							if(turretCount <= 0)
							{
								e.dead = true;
								
								// One resource always drops, and two more each drop with a one in
								// three chance, all at the ship origin offset by half the console
								// size.
								wo.spawnMegaResourceFrom(e.x + wo.console.width / 2, e.y + wo.console.height / 2);
								
								if(wo.r.Next(3) == 0)
								{
									wo.spawnMegaResourceFrom(e.x + wo.console.width / 2, e.y + wo.console.height / 2);
								}
								
								if(wo.r.Next(3) == 0)
								{
									wo.spawnMegaResourceFrom(e.x + wo.console.width / 2, e.y + wo.console.height / 2);
								}
							}
						}
						
						bullet.dead = true;
				    }
			    }
			}
		}
	}
}
