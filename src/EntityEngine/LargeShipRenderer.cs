/*
 * Draws an entity as a columns-by-rows block of 16-pixel sprites centred on its position, with
 * frame animation and blinking while the flash flag is set.
 */
using EntityEngine;

namespace EntityEngine
{
	public class LargeShipRenderer : Renderer
	{
		int count = 0;
		
		int columns, rows;
		
		public LargeShipRenderer(int columns, int rows)
		{
			this.columns = columns;
			this.rows = rows;
		}
		
		public void draw(Entity e, World w)
		{
			// While flash is set the counter runs from 1 to 5. Counts 1 and 2 draw, counts 3 to 5
			// draw nothing, and 5 resets the counter, so the ship shows in two frames out of five.
			if(e.flash && (++count) > 2)
			{
				if(count == 5)
				   count = 0;
			}else{
			    int x = (int)e.x - e.w / 2 - w.xoffset;
			    int y = (int)e.y - e.h / 2 - w.yoffset;
			
			    e.frame ++;
			
			    if(e.frame / 10 > e.frameMax)
			    {
				    e.frame = 0;
			    }
			
			    // Cell i,j draws sprite (tilex + frame/10 + i, tiley + j), and faceLeft is passed
			    // inverted here.
			    for(int i = 0;i < columns;i++)
			    for(int j = 0;j < rows;j++)
				w.console.drawSpriteBig(x + i * 16, y + j * 16, e.tilex + e.frame / 10 + i, e.tiley + j, !e.faceLeft, e.yflip);
		    }
		}
	}
}
