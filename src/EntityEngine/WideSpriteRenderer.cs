/*
 * Draws an entity as two sprites side by side, the second one tile further along the sheet and e.w
 * pixels to the right, with the same blink and frame animation as LargeShipRenderer.
 */
using EntityEngine;

namespace EntityEngine
{
	public class WideSpriteRenderer : Renderer
	{
		int count = 0;
		
		public void draw(Entity e, World w)
		{
			if(e.flash && (++count) > 2)
			{
				if(count == 5)
				   count = 0;
			}else{
			    int x = (int)e.x - e.w / 2 - w.xoffset;
			    int y = (int)e.y - e.h / 2 - w.yoffset;
			
			    e.frame ++;
			
			    // frame/10 advances the sprite every 10 frames. With frameMax 2, frame 30 gives
			    // step 3 and resets, so steps 0 to 2 are shown.
			    if(e.frame / 10 > e.frameMax)
			    {
				    e.frame = 0;
			    }
			
			    w.console.drawSprite(x, y, e.tilex + e.frame / 10, e.tiley, e.faceLeft, e.yflip);
			    w.console.drawSprite(x + e.w, y, e.tilex + e.frame / 10 + 1, e.tiley, e.faceLeft, e.yflip);
		    }
		}
	}
}
