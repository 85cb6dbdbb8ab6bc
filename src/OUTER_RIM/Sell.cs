/*
 * Draws and drives a selling screen over the inventory: five stacks at a time with their counts,
 * plus the selected item's name, sale price and wrapped description. Cross opens an options list
 * with this object as handler; handle either sells for half the value or discards the whole entry,
 * then closes the options list.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using EntityEngine;

namespace OUTER_RIM
{
	public class Sell : UIComponent, CommandHandler
	{

		int padding = 4;
		int w = 70;
		int start = 0;
		int len = 0;
		string text;
		int position = 0;
		int offset = 0;



		public override void draw(World wo){
			wo.plates.rawdraw (0,0,0, wo.console,0,0, 20,20);

			// The row count subtracts position, so the window never reads past the end of the
			// inventory.
			for (int i=0;i<Math.Min (5,wo.inventory.Count-position); i++) {
				World.InventoryItem item = wo.inventory [i + position];
				wo.drawText(item.name,24+padding,(11+i)*8);
				wo.drawNumber(item.count,128+padding,(11+i)*8);
				if (i == offset)
					wo.drawText (">", 16 + padding, (11 + i) * 8);
			}

			if (wo.inventory.Count != 0) {
				World.InventoryItem item = wo.inventory [offset + position];
				text = item.description;
				start = 0;
				len = 0;
				String cur = NextPage (wo);
				int curline = 0;
				while (cur != null) {
					wo.drawText (cur, 8 + padding, 8 * (4 + curline++));
					cur = NextPage (wo);
				}
				wo.drawText(item.name,8+padding,16);
				wo.drawNumber(item.val/2,151,16);
			} else {
				wo.drawText("Empty",8+padding,16);	
			}
			wo.drawNumber(Math.Min(999999,wo.player_money),151,56);
		}

		/*
		 * String methods
		 */

		private void nextWord(){
			do{
				len++;
			}while(start+len < text.Length && text[start+len] != ' ');
		}

		private void undoLastWord(){
			do{
				len--;
			}while(text[start+len] != ' '); 
		}

		/// <summary>
		/// Wraps to w minus both paddings, 62 measured units, the same way as the crafting screen's
		/// NextPage.
		/// </summary>
		private String NextPage(World wo){
			if(!(start+len < text.Length)) return null;
			start += len;
			len=0;
			if(text[start] == ' ') start++;
			do{
				nextWord();
			}while(start + len<text.Length && wo.measureString(text.Substring(start,len)) < w-padding*2);
			if(wo.measureString(text.Substring(start,len)) > w-padding*2) undoLastWord();
			return text.Substring(start,len);
		}

		public void handle(int command, int val, World w){
			if(command == 0){ // sell
				int countBefore = w.inventory.Count;
				World.InventoryItem item = w.inventory[val];
				w.player_money += item.val/2;
				w.removeFromInventory(item);
				// The selection moves only when selling removes the whole entry: scroll up if
				// possible, else move the cursor up; selling a last single unit at offset 2 with
				// position 0 leaves offset 1.
				if(countBefore > w.inventory.Count && position > 0){
					position--;
				} else if(countBefore > w.inventory.Count && position == 0 && offset > 0){
					offset--;
				}
			}
			if(command == 1){ // discard
				position=0;
				offset=0;
			    // Discard drops the entire stack with no payment and returns the view to the top.
			    w.inventory.RemoveAt(val);
			}
			UIContainer.getContainer().pop();
		
		}

		public override bool update(World w){
			int max = Math.Min(5,w.inventory.Count);
			if(Input2.GamePad0.Cross.Press){
				w.console.playMenuIn();
				// The selection index is passed with every option, so handle gets it back as val.
				int cur = position+offset;
				OptionsList o = new OptionsList(this);
				if (w.inventory.Count > 0)
					o.AddOption ("Sell", 0, cur);
				if (w.inventory.Count > 0)
					o.AddOption ("Discard", 1, cur);
				o.AddOption("back",2,cur);
				UIContainer.getContainer().push(o);
			}
			if(Input2.GamePad0.Circle.Press){
				w.console.playMenuOut();
				UIContainer.getContainer().pop (this);
			}
			if(Input2.GamePad0.Down.Press){
				w.console.playMove();
				if(offset < max-1) 
					offset++;
				else if(position+5 < w.inventory.Count){
					position++;
				}
			}
			if(Input2.GamePad0.Up.Press){
				w.console.playMove();
				if(offset > 0) 
					offset--;
				else if(position > 0) position--;
			}
			
			return true;
		}
	}
}
