/*
 * Enemy drone weapon that fires on a fixed period, choosing the world's single or twin drone shot
 * by type.
 */
using EntityEngine;
using System.Collections.Generic;

namespace EntityEngine
{
	public class DroneFireBehaviour : Behaviour
	{
		public const int FIRE_SINGLE = 0;
		public const int FIRE_TWIN = 1;
		
		int count = 0;
		int rate;
		int type;
		
		public DroneFireBehaviour(int rate, int type)
		{
			this.rate = rate;
			this.type = type;
		}
		
		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			count++;
			
			// count must exceed rate, so there is a shot every rate+1 frames. A type other than
			// the two constants plays the sound but fires nothing.
			if(count > rate)
			{
				w.console.playShoot();
				count = 0;
				
				if(type == FIRE_SINGLE)
				   w.droneFire(e);
				
				if(type == FIRE_TWIN)
				   w.droneTwinFire(e);
			}
		}
	}
}
