/*
 * Draws a megaship entity each frame by raw-drawing its base, armor and gun layers from the
 * world's megaship tile map at the entity position. The jet layer is added on some frames only.
 * The layer arithmetic matches MegaShipBehaviour's, so cleared armor and gun tiles vanish from the
 * drawing.
 */
namespace EntityEngine
{
	public class MegaShipRenderer : Renderer
	{
		private const int LAYER_BASE = 0;
		private const int LAYER_ARMOR = 1;
		private const int LAYER_GUNS = 2;
		private const int LAYER_JETS = 3;
		
		int ship;
		
		public MegaShipRenderer(int ship)
		{
			this.ship = ship;
		}
		
		public void draw(Entity e, World w)
		{
			w.megaship.rawdraw((int)e.x,
			                   (int)e.y,
			                   ship * 4 + 1 + LAYER_BASE, w.console,
			                   0, 0, 40, 40);
			
			
			w.megaship.rawdraw((int)e.x,
			                   (int)e.y,
			                   ship * 4 + 1 + LAYER_ARMOR, w.console,
			                   0, 0, 40, 40);
				        
			w.megaship.rawdraw((int)e.x,
			                   (int)e.y,
			                   ship * 4 + 1 + LAYER_GUNS, w.console,
			                   0, 0, 40, 40);
				        
			// e.frame counts 0 to 3, and the jets draw only when it was 3, after which it resets
			// to 0. They therefore show in one frame out of four and flicker.
			if((e.frame++) == 3)
			{
			    w.megaship.rawdraw((int)e.x,
			                       (int)e.y,
			                       ship * 4 + 1 + LAYER_JETS, w.console,
			                       0, 0, 40, 40);
			    e.frame = 0;
			}
		}
	}
}
