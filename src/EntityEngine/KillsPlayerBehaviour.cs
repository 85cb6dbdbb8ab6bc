/*
 * Makes an entity fatal on contact: touching the player ship triggers the ship collision, an
 * explosion at the entity and the entity's removal.
 */
using System.Collections.Generic;

namespace EntityEngine
{
	public class KillsPlayerBehaviour : Behaviour
	{
		public KillsPlayerBehaviour()
		{
		}
		
		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			if(e.instersects(w.player_ship))
			{
				w.playerShipCollision();
				w.explosion(e);
				removeEntity.Add(e);
			}
		}
	}
}
