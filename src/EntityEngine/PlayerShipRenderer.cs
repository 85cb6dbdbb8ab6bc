/*
 * Draws the ship from two 16-pixel halves at x-12 and x+4, centred vertically on y. The sprite row
 * is 11, 12 or 13, chosen by collectValue for an up, level or down tilt. When flash is set, an
 * extra sprite alternating between two columns is drawn at x-24, and invulnerability blinks the
 * ship by skipping every other call.
 */
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;


namespace EntityEngine
{
	public class PlayerShipRenderer : Renderer
	{
	    private int frame = 0;
		public void draw(Entity e, World wo)
		{
			int spriteIndex = 16;
			int spriteline = 12;
			if (e.collectValue == 1) spriteline--;
			if (e.collectValue == 2) spriteline++;

			frame++;

			if (e.invunerable > 0 && frame % 2 == 0)
				return;

			int width = e.w;
			int height = 16;
			int x = (int)e.x;
			int y = (int)e.y - height / 2;

			if (e.flash)
			{
				wo.console.drawSpriteBig(
					x - 24,
					y, 
					spriteIndex + frame % 2, 14,
				        false, false);
			}

			wo.console.drawSpriteBig(
				x - 12,
				y, 
				spriteIndex, spriteline,
				    false,
				    false); 

			wo.console.drawSpriteBig(
				x + 4,
				y, 
				spriteIndex + 1, spriteline,
				    false,
				    false);

			e.frame++;
		}
	}
}
