/*
 * Enemy weapon that fires level to the left, aiming at x 0 at its own height. Because time starts
 * at 60 and fires when it was already 0, it shoots every 61 frames.
 */
using System.Collections.Generic;

namespace EntityEngine
{
	public class ShootForwardBehaviour : Behaviour
	{
		private int rate = 60;
		
		int time = 60;
		
		public ShootForwardBehaviour()
		{
		}
		
		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			if(time-- == 0)
			{
				w.console.playShoot2();
				time = rate;
				w.shootBadAt(e.x, e.y, 0, e.y, 5, 4);
			}
		}
	}
}
