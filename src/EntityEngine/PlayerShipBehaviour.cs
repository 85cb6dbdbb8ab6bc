/*
 * Moves the ship 2.5 pixels per held direction, with diagonals allowed. Vertical input is recorded
 * in collectValue (0 none, 1 up, 2 down, with down winning when both are held) for the renderer.
 * Edge checks happen before each step, so the ship can pass an edge by up to one step.
 */
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;

namespace EntityEngine
{
	public class PlayerShipBehaviour : Behaviour
	{
		
		public  void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity) {
			bool up = Input2.GamePad0.Up.Down;
			bool down = Input2.GamePad0.Down.Down;
			bool left = Input2.GamePad0.Left.Down;
			bool right = Input2.GamePad0.Right.Down;
			float speed = 2.5f;

			e.collectValue = 0;

			if (up) 
			{
				e.collectValue = 1;
				if (e.y > 0)
					e.y -= speed;
			}

			if (down) 
			{             
				e.collectValue = 2;
				if (e.y < w.console.height)
					e.y += speed;
			}

			if (left) 
			{
				if (e.x > 0)
					e.x -= speed;
			}

			if (right) 
			{
				if (e.x < w.console.width)
					e.x += speed;
			}
		}
	}
}
