/*
 * Full-screen map panel that draws plate layer 22 from the origin. A press of Cross or Circle pops
 * it from the UI container and plays the menu-out sound.
 */
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using EntityEngine;

namespace OUTER_RIM
{
	public class UIMap : UIComponent
	{
		public override void draw(World wo)
		{
			wo.plates.rawdraw(
				0, 0, 
				22, wo.console, 0, 0, 40, 40);
		}
		
		public override bool update(World w)
		{
			if(Input2.GamePad0.Cross.Press || Input2.GamePad0.Circle.Press)
			{
				UIContainer.getContainer().pop(this);
				w.console.playMenuOut();
			}
			
			return true;
		}
	}
}
