/*
 * Per-frame logic attached to an entity; the implementations here ask for an entity's removal by
 * adding it to removeEntity.
 */
using System.Collections.Generic;

namespace EntityEngine
{
	public interface Behaviour
	{
		void Perform(Entity e, World w, List<Behaviour> removeBehaviour, List<Entity> removeEntity);
	}
}
