/*
 * Held-button player weapon like the auto gun, but it plays the missile sound and fires through
 * the world's homing fire routine.
 */
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace EntityEngine
{
	public class HomingGunBehaviour : Behaviour
	{
		int tx, ty, dammage, spd, rate;
		int counter;
		
		public HomingGunBehaviour(int tx, int ty, int dammage, int spd, int rate)
		{
			this.tx = tx;
			this.ty = ty;
			this.dammage = dammage;
			this.spd = spd;
			this.rate = rate;
			counter = rate;
		}
		
		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			if(Input2.GamePad0.Circle.Down || Input2.GamePad0.Square.Down)
			{
				// Fires every rate+1 held frames; with rate 0 it fires on every held frame.
				if(counter-- == 0)
				{
					w.console.playMissile();
					counter = rate;
					w.playerFireCustomHome(tx, ty, dammage, spd, 1);
				}
			}
		}
	}
}
