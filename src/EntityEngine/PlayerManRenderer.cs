/*
 * Draws the on-foot player as a 16x16 sprite centred on its position. The sprite column comes from
 * facing and the row from the walk counter. When no UI component is open and a station lies one
 * tile ahead, a blinking prompt is drawn above the player.
 */
namespace EntityEngine
{
	public class PlayerManRenderer : Renderer
	{
	    private int frame = 0;
		public void draw(Entity e, World wo)
		{
			int spriteIndex = 9;
			int spriteline = 0;
			if (e.horizontal) spriteIndex = spriteIndex + 1;
			if (!e.horizontal && e.yflip) spriteIndex = spriteIndex - 1;

			frame++;

			// While invulnerable, every other call returns before drawing, so the sprite blinks.
			if (e.invunerable > 0 && frame % 2 == 0)
				return;

			int width = 16;
			int height = 16;
			int x = (int)e.x -wo.xoffset - width / 2;
			int y = (int)e.y - wo.yoffset - height / 2;

			// e.frame stays within 0..14, so e.frame/5 picks one of three walk rows; a frozen
			// player always uses row 0.
			wo.console.drawSpriteBig(
				x,
				y,
				spriteIndex, spriteline + (e.freeze ? 0 : e.frame/5),
				e.faceLeft,
				false); 
			if (OUTER_RIM.UIContainer.getContainer().getStackSize() == 0) {
				int x2 = (int)e.x;
				int y2 = (int)e.y;
				int distance = 8;
				if (e.horizontal && e.faceLeft) x2 -= distance;
				if (e.horizontal && !e.faceLeft) x2 += distance;
				if (!e.horizontal && e.yflip) y2 -= distance;
				if (!e.horizontal && !e.yflip) y2 += distance;
				int station = wo.getActiveStation(x2 / 8, y2 / 8);
				if (station != 0) {
					wo.console.drawSprite(x + 4, y - 10, 18 + (e.frame % 5 == 0 ? 1:0), 6);
				}
			}
			if (wo.missionString != null) {
				wo.console.drawSpriteBig(3, 2, 7, 6, false, false);
			}

			// Circle adds a second step so the walk cycle keeps pace with the doubled speed.
			// Resetting at 15 keeps e.frame/5 at no more than 2.
			e.frame++;
			if (Sce.PlayStation.HighLevel.GameEngine2D.Base.Input2.GamePad0.Circle.Down)
				e.frame++;
			if (e.frame >= 15)
				e.frame = 0;
		}
	}
}
