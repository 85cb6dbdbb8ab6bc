/*
 * Draws the entity as one 8 by 8 sprite centred on it, less the world's offset; while it flashes,
 * three frames of every five are skipped.
 */
namespace EntityEngine
{
	public class SmallSpriteRenderer : Renderer
	{
		int count = 0;

		public void draw(Entity e, World w)
		{
			if(e.flash && (++count) > 2)
			{
				if(count == 5)
					count = 0;
				return;
			}
			// One 8 by 8 tile, stepping through frameMax + 1 columns every 10 frames.
			if(++e.frame / 10 > e.frameMax)
				e.frame = 0;
			w.console.drawSprite((int)e.x - e.w / 2 - w.xoffset, (int)e.y - e.h / 2 - w.yoffset, e.tilex + e.frame / 10, e.tiley, e.faceLeft, e.yflip);
		}
	}
}
