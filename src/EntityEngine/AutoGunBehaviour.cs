/*
 * Player weapon that fires repeatedly while Circle or Square is held. Each shot passes its tile,
 * damage and speed to the world's custom fire routine, and a countdown spaces the shots.
 */
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace EntityEngine
{
	public class AutoGunBehaviour : Behaviour
	{
		int tx, ty, dammage, spd, rate;
		int counter;
		
		public AutoGunBehaviour(int tx, int ty, int dammage, int spd, int rate)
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
				// Because of the post-decrement, a shot needs rate+1 held frames. With rate 3 the
				// counter reads 3, 2, 1, 0 and fires on the fourth, while releasing the buttons
				// keeps the count where it stopped.
				if(counter-- == 0)
				{
					w.console.playShoot();
					counter = rate;
					w.playerFireCustom(tx, ty, dammage, spd);
				}
			}
		}
	}
}
