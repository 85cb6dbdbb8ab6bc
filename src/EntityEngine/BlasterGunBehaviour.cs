/*
 * Player weapon that, on each press of Cross or Triangle, builds an 8x8 two-tile projectile moving
 * right at 7 with a small random vertical drift. It flashes the firing entity and queues the
 * projectile in the world's pending player bullets.
 */
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using EntityEngine;
using System.Collections.Generic;

namespace EntityEngine
{
	public class BlasterGunBehaviour : Behaviour
	{
		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			if(Input2.GamePad0.Cross.Press || Input2.GamePad0.Triangle.Press)
			{
				Entity proj = new Entity(8, 8);
				proj.dammage = 8.0f;
				proj.x = e.x;
				
				e.flash = true;
				
				proj.y = e.y;
				proj.addRenderer(new WideSpriteRenderer());
				proj.addBehaviour(new VelocityBehaviour(false));
				proj.xv = 7.0f;
				// Next(-2,2) yields -2 to 1 and is multiplied by a value in [0,0.5), so yv falls
				// between -1 and just under 0.5; it is exactly 0 for one pick in four.
				proj.yv = w.r.Next(-2, 2) * ((float)w.r.NextDouble() / 2.0f);
				proj.tilex = 5;
				proj.tiley = 13;
				
				w.toBeAddedToPlayerBullets.Add(proj);
				
				w.console.playShoot();
			}
		}
	}
}
