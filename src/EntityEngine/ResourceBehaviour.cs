using System.Collections.Generic;

namespace EntityEngine
{
	public class ResourceBehaviour : Behaviour
	{
		int type;
		int count;
	
		public ResourceBehaviour(int type, int count)
		{
			this.type = type;
			this.count = count;
		}
	
		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			e.x -= 0.5f;
		
			// Leaving the left edge and being collected in one frame adds it to removeEntity twice.
			if(e.x < -8)
			   removeEntity.Add(e);
			
			if(e.instersects(w.player_ship))
			{
				w.console.playCollect();
				removeEntity.Add(e);
				// type indexes w.all; the item is copied with the given count.
				w.addToInventory(w.all[type].dupe(count));
				w.lastResourceName = w.all[type].name;
				// 60 frames of display for the last collected resource name.
				w.lastResourceTimer = 60;
			}
		}
	}
}
