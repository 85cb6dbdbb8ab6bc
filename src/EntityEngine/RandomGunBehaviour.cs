/*
 * Held-button player weapon like the auto gun, except that each shot gets a random vertical speed.
 */
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace EntityEngine
{
	public class RandomGunBehaviour : Behaviour
	{
		int tx, ty, dammage, spd, rate;
		int counter;
		
		public RandomGunBehaviour(int tx, int ty, int dammage, int spd, int rate)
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
				if(counter-- == 0)
				{
					w.console.playShoot();
					counter = rate;
					// NextDouble times Next(-2,2), where Next gives -2 to 1, yields a value from
					// just over -2 to just under 1; it is zero for one pick in four.
					w.playerFireCustom(tx, ty, dammage, spd, (float)w.r.NextDouble() * w.r.Next(-2, 2), 1);
				}
			}
		}
	}
}
