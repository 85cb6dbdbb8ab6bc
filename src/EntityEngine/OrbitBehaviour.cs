/*
 * Pins an entity to another entity each frame, either at a fixed offset, circling it, or swinging
 * between two offsets. The first constructor gives a fixed offset when circleSpd is 0 and a circle
 * otherwise. The second always swings, advancing the phase at the default 0.1 per frame.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D;
using EntityEngine;
	
namespace EntityEngine
{
	public class OrbitBehaviour : Behaviour
	{
		int ox1, oy1, ox2, oy2;
		Entity eo;
		bool circle = false;
		bool translate = false;
		
		float circleSpd = 0.1f;
		float period = 0.0f;
		
		public OrbitBehaviour(Entity e, int offx, int offy, float circleSpd)
		{
			eo = e;
			ox1 = offx;
			oy1 = offy;
			
			if(circleSpd != 0)
			{
				circle = true;
				this.circleSpd = circleSpd;
			}
		}
		
		public OrbitBehaviour(Entity e, int offx, int offy, int offx2, int offy2)
		{
			eo = e;
			ox1 = offx;
			oy1 = offy;
			ox2 = offx2;
			oy2 = offy2;
			translate = true;
		}
		
		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			period += circleSpd;
			
			if(translate)
			{
				// Sin(period)+0.5 runs from -0.5 to 1.5, so the lerp overshoots both ends by half
				// the gap; for example, offsets 0 and 10 give positions from -5 to 15.
				e.x = eo.x + Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Lerp(ox1, ox2, (float) Math.Sin(period) + 0.5f);
				e.y = eo.y + Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Lerp(oy1, oy2, (float) Math.Sin(period) + 0.5f);
			}else if(circle)
			{
				// ox1 and oy1 act as the x and y radii, so unequal values trace an ellipse.
				e.x = eo.x + (float)Math.Sin(period) * ox1;
				e.y = eo.y + (float)Math.Cos(period) * oy1;
			}else{
				e.x = eo.x + ox1;
				e.y = eo.y + oy1;
			}
		}
	}
}
