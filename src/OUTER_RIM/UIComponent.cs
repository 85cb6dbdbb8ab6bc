/*
 * Base for UI screens that UIContainer stacks, updates and draws.
 */
using EntityEngine;

namespace OUTER_RIM
{
	public abstract class UIComponent
	{
		public abstract bool update(World w);
		public abstract void draw(World w);
	}
}
