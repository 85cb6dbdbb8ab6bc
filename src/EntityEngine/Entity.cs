using System.Collections.Generic;

namespace EntityEngine
{
	/// <summary>
	/// A thing in the world: a w by h box centred on x, y, moved by its behaviours (mind) and
	/// drawn by its renderers (eyes).
	/// </summary>
	public class Entity
	{
		public float x, y, xv, yv;
		/// <summary>
		/// An enemy's hit points, a bullet's power.
		/// </summary>
		public float dammage;
		public int w, h, tilex, tiley, frame, frameMax, invunerable, collectValue;
		public bool flash, faceLeft, yflip, horizontal, freeze, dead;

		public List<Behaviour> mind = new List<Behaviour>();
		public List<Renderer> eyes = new List<Renderer>();

		public Entity(int w, int h)
		{
			this.w = w;
			this.h = h;
		}

		public void addBehaviour(Behaviour b)
		{
			mind.Add(b);
		}

		public void addRenderer(Renderer r)
		{
			eyes.Add(r);
		}

		public void draw(World w)
		{
			foreach(Renderer r in eyes)
				r.draw(this, w);
		}

		public void behave(World w, List<Entity> removeEntity)
		{
			List<Behaviour> removeBehaviour = new List<Behaviour>();
			foreach(Behaviour b in mind)
				b.Perform(this, w, removeBehaviour, removeEntity);
			foreach(Behaviour b in removeBehaviour)
				mind.Remove(b);
			// World.playerShipCollision sets 100 frames of safety after a hit.
			if(invunerable > 0)
				invunerable--;
		}

		public bool instersects(Entity e)
		{
			return System.Math.Abs(x - e.x) * 2 < w + e.w && System.Math.Abs(y - e.y) * 2 < h + e.h;
		}

		public static void updateAll(List<Entity> list, World w)
		{
			List<Entity> remove = new List<Entity>();
			foreach(Entity e in list)
				e.behave(w, remove);
			foreach(Entity e in remove)
				list.Remove(e);
		}

		public static void drawAll(List<Entity> list, World w)
		{
			foreach(Entity e in list)
				e.draw(w);
		}
	}
}
