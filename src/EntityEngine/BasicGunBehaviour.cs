/*
 * Player weapon that fires a volley on each fresh press of Cross or Triangle: one shoot sound,
 * then count shots through the world's custom fire routine. The three constructors differ only in
 * which of count and yspd they set.
 */
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace EntityEngine
{
	public class BasicGunBehaviour : Behaviour
	{
		int tx, ty, dammage, spd, yspd, count;
		
		/// <summary>
		/// Leaves yspd at its default of 0, as the five-argument constructor also does, so these
		/// guns pass 0 for it.
		/// </summary>
		public BasicGunBehaviour(int tx, int ty, int dammage, int spd)
		{
			this.tx = tx;
			this.ty = ty;
			this.dammage = dammage;
			this.spd = spd;
			count = 1;
		}
		
		public BasicGunBehaviour(int tx, int ty, int dammage, int spd, int count)
		{
			this.tx = tx;
			this.ty = ty;
			this.dammage = dammage;
			this.spd = spd;
			this.count = count;
		}
		
		public BasicGunBehaviour(int tx, int ty, int dammage, int spd, int yspd, int count)
		{
			this.tx = tx;
			this.ty = ty;
			this.dammage = dammage;
			this.spd = spd;
			this.yspd = yspd;
			
			this.count = count;
		}
		
		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			if(Input2.GamePad0.Cross.Press || Input2.GamePad0.Triangle.Press)
			{
				w.console.playShoot();
				
				for(int i = 0;i < count;i++)
				{
				   // i passes each shot's index in the volley, running 0 to count-1.
				   w.playerFireCustom(tx, ty, dammage, spd, yspd, i);
				}
			}
		}
	}
}
