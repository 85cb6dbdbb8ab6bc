using System.Collections.Generic;

namespace EntityEngine
{
	public class TimeOutBehaviour : Behaviour
	{
		int frames;

		public TimeOutBehaviour(int frames)
		{
			this.frames = frames;
		}

		public void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			// Queued for removal once the given number of frames has passed.
			if(--frames <= 0)
				removeEntity.Add(e);
		}
	}
}
