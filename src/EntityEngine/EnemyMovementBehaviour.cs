using System;
using System.Collections.Generic;

namespace EntityEngine
{
	public class EnemyMovementBehaviour : Behaviour
	{
		/// <summary>
		/// escapeAfter counts frames spent hovering; a value of -1 or 0 never triggers escape.
		/// </summary>
		public const int ESCAPE_NEVER = -1;
		public const int ESCAPE_SOONER = 60;
		public const int ESCAPE_LATER = 200; 

		bool moveToCenter, hover, approachPlayer, escaping;
		int escapeAfter;

		public EnemyMovementBehaviour(bool moveToCenter, bool hover, bool approachPlayer, int escapeAfter)
		{
			this.moveToCenter = moveToCenter;
			this.hover = hover;
			this.approachPlayer = approachPlayer;
			this.escapeAfter = escapeAfter;
		}

		public void Perform(Entity e, World wo, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			// The modes are exclusive in this order; moveToCenter steps 1 pixel a frame and only
			// clears on an exact match, so y must be whole.
			if (moveToCenter) {
				if (e.y > wo.console.height / 2) {
					e.y--;
				} else if (e.y < wo.console.height / 2) {
					e.y++;
				} else
					moveToCenter = false;
			} else if (approachPlayer) {
				// Atan2 takes x before y here, so Sin gives the x step and Cos the y step, giving
				// a speed of 0.5 along the line.
				float angle = (float)Math.Atan2(wo.player_ship.x - e.x, wo.player_ship.y - e.y);
				float distance = Math.Abs(wo.player_ship.x - e.x) + Math.Abs(wo.player_ship.y - e.y);
				// Manhattan distance; the enemy stops approaching when within 32 pixels.
				if (distance > 32)
				{
					float xm = (float)Math.Sin(angle)/2;
					float ym = (float)Math.Cos(angle)/2;
					e.x += xm;
					e.y += ym;
				}
			} else if (escaping) {
				e.x++;
			} else if (hover) {
				if (escapeAfter > 0) {
					escapeAfter--;
					if (escapeAfter == 0) {
						escaping = true;
					}
				}
			} else {
				// The default mode drifts left by xv per frame.
				e.x -= e.xv;
			}

			// Remove off screen enitities
			if (e.x < -64 || e.x > wo.console.width + 64) {
				removeEntity.Add (e);
			}

			// Player collides with enemy test
			if (e.instersects (wo.player_ship)) {
				wo.playerShipCollision ();
			}

			// Player bullet collides with enemy test
			foreach (Entity e2 in wo.playerBullets) {
				if (!e2.dead && !e.dead && e.instersects (e2)) {
					// dammage serves as the enemy's hit points and the bullet's power; each bullet
					// is spent on its first hit, and a dead enemy takes no more.
					e.dammage -= e2.dammage;
					if (e.dammage <= 0) {
						wo.console.playExplosion ();
						removeEntity.Add (e);
						e.dead = true;
						wo.explosion (e);
						// A one in six chance to drop a resource.
						if (wo.r.Next (6) == 0)
							wo.spawnResourceFrom (e);
					}
					e2.dead = true;
				}
			}
		}
	}
}
