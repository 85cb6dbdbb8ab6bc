/*
 * Moves the on-foot player from the D-pad, stopping any step that would enter an obstacle tile,
 * and lets Cross trigger the station one tile ahead. Facing is stored on the entity as horizontal,
 * faceLeft and yflip, which PlayerManRenderer reads to pick its sprite and place its prompt.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace EntityEngine
{
	public class PlayerManBehaviour : Behaviour
	{
		/// <summary>
		/// Tests the four corners of an 8-pixel box centred on (x, y) against the 8-pixel tile
		/// grid; e.g. x = 20 checks columns (20-4)/8 = 2 and (20+4)/8 = 3.
		/// </summary>
		public bool collides(float x, float y, World w)
		{
			return w.isObsStation ((int)(x - 4) / 8, (int)(y - 4) / 8) ||
				w.isObsStation ((int)(x + 4) / 8, (int)(y - 4) / 8) ||
				w.isObsStation ((int)(x - 4) / 8, (int)(y + 4) / 8) ||
				w.isObsStation ((int)(x + 4) / 8, (int)(y + 4) / 8);
		}

		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			bool up = Input2.GamePad0.Up.Down;
			bool down = Input2.GamePad0.Down.Down;
			bool left = Input2.GamePad0.Left.Down;
			bool right = Input2.GamePad0.Right.Down;
			bool interact = Input2.GamePad0.Cross.Press;

			// Holding Circle doubles the step from 2 to 4 pixels.
			int speed = 2;
			if (Input2.GamePad0.Circle.Down)
				speed = 4;

			e.freeze = false;

			// The else chain applies only the first held direction in up, down, left, right order,
			// so there is no diagonal movement; freeze is set when no direction is held.
			if (up) {
				e.horizontal = false;
				e.yflip = true;
				e.faceLeft = false;
				if (!collides (e.x, e.y - speed, w))
					e.y -= speed;
			}
			else if (down) {
				e.horizontal = false;
				e.yflip = false;
				e.faceLeft = false;
				if (!collides (e.x, e.y + speed, w))
					e.y += speed;
			}
			else if (left) {
				e.horizontal = true;
				e.faceLeft = true;
				e.yflip = false;
				if (!collides (e.x - speed, e.y, w))
					e.x -= speed;
			}
			else if (right) {
				e.horizontal = true;
				e.faceLeft = false;
				e.yflip = false;
				if (!collides (e.x + speed, e.y, w))
					e.x += speed;
			}
			else
				e.freeze = true;

			if (interact)
			{ 
				// The probe point is one tile (8 pixels) ahead in the facing direction; the
				// renderer repeats this probe to decide whether to show the prompt.
				int x2 = (int)e.x;
				int y2 = (int)e.y;
				int distance = 8;
				if (e.horizontal && e.faceLeft) x2 -= distance;
				if (e.horizontal && !e.faceLeft) x2 += distance;
				if (!e.horizontal && e.yflip) y2 -= distance;
				if (!e.horizontal && !e.yflip) y2 += distance;
				int station = w.getActiveStation (x2 / 8, y2 / 8);
				if (station != 0) {
					w.console.playMenuIn ();
					// A non-zero station code is taken modulo 128 and reduced by one before it is
					// dispatched; e.g. 130 becomes 1 and 1 becomes 0.
					station = (station % 128) - 1;
					w.handle (station, 0, w);
				}
			}
		}
	}
}
