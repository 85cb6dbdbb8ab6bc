/*
 * Enemy weapon that fires at the player ship every 41 frames: the countdown fires when time was
 * already 0 and then resets to 40.
 */
using System.Collections.Generic;

namespace EntityEngine
{
	public class ShootPlayerBehaviour : Behaviour
	{
		private int rate = 40;
		
		int time = 40;
		
		public ShootPlayerBehaviour()
		{
		}
		
		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			if(time-- == 0)
			{
				w.console.playShoot2();
				time = rate;
				w.shootBadAt(e.x, e.y, w.player_ship, 5, 4);
			}
		}
	}
}
