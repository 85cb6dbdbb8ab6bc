using System.Collections.Generic;

namespace EntityEngine
{
	public class VelocityBehaviour : Behaviour
	{
		/// <summary>
		/// When removeOffScreen is set, entities fully outside the view rectangle are queued for removal.
		/// </summary>
		public bool removeOffScreen = true;
		
		float slowDown = 0.5f; 
		bool decay = true;

		public VelocityBehaviour(bool decay)
		{
			this.decay = decay;
		}
		
		public void Perform(Entity e, World wo, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			e.x += e.xv;
			e.y += e.yv;
			// Horizontal speed decays twice as fast as vertical, and both clamp to zero instead of
			// reversing.
			if (decay) {
				if (e.xv > 0) {
					e.xv -= slowDown * 2;
					if (e.xv < 0)
						e.xv = 0;
				} else if (e.xv < 0) {
					e.xv += slowDown * 2;
					if (e.xv > 0)
						e.xv = 0;
				}

				if (e.yv > 0) {
					e.yv -= slowDown;
					if (e.yv < 0)
						e.yv = 0;
				} else if (e.yv < 0) {
					e.yv += slowDown;
					if (e.yv > 0)
						e.yv = 0;
				}
			}

			int ox = wo.xoffset;
			int oy = wo.yoffset;
			int w = wo.console.width;
			int h = wo.console.height;

			if (e.dead || (removeOffScreen && (e.x > ox + w || e.x + e.w < ox || e.y > oy + h || e.y + e.h < oy))) {							// Removes off screen entities from game.
				// Appended to the removal list rather than removed here, so the caller's entity
				// loop is not modified during iteration.
				removeEntity.Add (e);
			}
		}
	}
}
