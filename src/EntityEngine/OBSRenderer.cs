namespace EntityEngine
{
	/// <summary>
	/// Draws obstacle frame type, layer type + 1 of the space map, at the entity's position.
	/// </summary>
	public class OBSRenderer : Renderer
	{
		int type;

		public OBSRenderer(int type)
		{
			this.type = type;
		}

		public void draw(Entity e, World w)
		{
			w.space.rawdraw((int)e.x, (int)e.y, type + 1, w.console, 0, 0, 40, 40);
		}
	}
}
