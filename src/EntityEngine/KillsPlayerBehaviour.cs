using System.Collections.Generic;

namespace EntityEngine
{
	public class KillsPlayerBehaviour : Behaviour
	{
		public KillsPlayerBehaviour()
		{
		}
		
		public void Perform(Entity e, World w, List<Behaviour> lbr, List<Entity> ler)
		{
			// The entity explodes and is removed when it touches the player.
			if(e.instersects(w.player_ship))
			{
				w.playerShipCollision();
				w.explosion(e);
				ler.Add(e);
			}
		}
	}
}
