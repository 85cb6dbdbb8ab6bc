/*
 * Player weapon that, on a press of Cross or Triangle, fires a small projectile moving right at 10
 * whose VortexBehaviour cycles its tile and removes it after 21 frames. With reactor set, each
 * projectile carries its own plain vortex gun, so a later press also fires from every live
 * projectile.
 */
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using EntityEngine;
using System.Collections.Generic;

namespace EntityEngine
{
	public class VortexGunBehaviour : Behaviour
	{
		public bool reactor = false;
		
		public VortexGunBehaviour()
		{
			
		}
		
		public VortexGunBehaviour(bool reactor)
		{
			this.reactor = reactor;
		}
		
		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			if(Input2.GamePad0.Cross.Press || Input2.GamePad0.Triangle.Press)
			{
				Entity proj = new Entity(8, 8);
				proj.dammage = 4.0f;
				proj.x = e.x;
				e.flash = true;
				
				proj.y = e.y;
				proj.addRenderer(new SmallSpriteRenderer());
				proj.addBehaviour(new VelocityBehaviour(true));
				proj.addBehaviour(new VortexBehaviour());
				
				// The inner gun is built without reactor, so projectiles fired by projectiles do
				// not fire in turn.
				if(reactor)
					proj.addBehaviour(new VortexGunBehaviour());
				
				proj.xv = 10.0f;
				proj.tilex = 2;
				proj.tiley = 14;
				
				w.toBeAddedToPlayerBullets.Add(proj);
				
				w.console.playShoot();
			}
		}
	}
	
	public class VortexBehaviour : Behaviour
	{
		int time = 20;
		
		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			e.x --;
			e.tilex ++;
			
			// tilex cycles through 2, 3 and 4, starting from the projectile's initial tile 2.
			if(e.tilex == 5)
			   e.tilex = 2;
			
			// time runs from 20 down to 0, so removal is requested on the 21st frame. After that
			// time is negative and never requests removal again.
			if(time-- == 0)
			   removeEntity.Add(e);
		}
	}
}
