using System.Collections.Generic;

namespace EntityEngine
{
	/// <summary>
	/// Scrolls an obstacle frame, 20 by 18 tiles of layer type + 1 of the space map, to the left;
	/// its walls cost the player shields.
	/// </summary>
	public class OBSBehaviour : Behaviour
	{
		int type;

		public OBSBehaviour(int type)
		{
			this.type = type;
		}

		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			e.x -= w.movementRate;

			int tx = (int)System.Math.Floor((w.player_ship.x - e.x) / 8);
			int ty = (int)System.Math.Floor((w.player_ship.y - e.y) / 8);
			if(w.space.getTileId(tx, ty, type + 1) != 0)
				w.playerShipCollision();

			if(e.x <= -20 * 8)
				removeEntity.Add(e);
		}
	}
}
