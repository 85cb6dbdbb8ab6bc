/*
 * Per-entity drawing contract, given the entity and the world that holds the console to draw on.
 */
namespace EntityEngine
{
	public interface Renderer
	{
		void draw(Entity e, World w);
	}
}
