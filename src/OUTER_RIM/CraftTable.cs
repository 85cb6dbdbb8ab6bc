/*
 * Draws and drives a crafting screen: a five-row window over the world's recipes with a cursor,
 * plus the selected recipe's name, price and word-wrapped description. Cross opens an options list
 * with this object as handler, so the chosen command comes back through handle. handle charges
 * half the recipe's value, checks ingredients, adds a copy to the inventory and removes the
 * ingredients. position and offset pick the selected recipe, and start, len and text hold the wrap
 * state that each draw resets.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using EntityEngine;

namespace OUTER_RIM
{
	public class CraftTable : UIComponent, CommandHandler
	{
	
		int padding = 4;
		int w = 70;
		int start = 0;
		int len = 0;
		string text;
		/// <summary>
		/// position is the index of the first visible recipe and offset the cursor row in the
		/// window, so the selection is position+offset.
		/// </summary>
		int position = 0;
		int offset = 0;

		public override void draw(World wo){
			wo.plates.rawdraw(0,0,0, wo.console,0,0, 20,20);
		
			for(int i=0; i<Math.Min(5,wo.crafts.Count); i++){
				World.InventoryItem item = wo.crafts[i+position];
				wo.drawText(item.name,24+padding,(11+i)*8);
				if(i == offset) wo.drawText(">",16+padding,(11+i)*8);
			}
			
			if(wo.crafts.Count != 0){
				World.InventoryItem item = wo.crafts[offset+position];
				text = item.description;
				start = 0;
				len = 0;
				String cur = NextPage(wo);
				int curline = 0;
				while(cur != null){
					wo.drawText(cur,8+padding,8*(4+curline++));
					cur = NextPage(wo);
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
			int whole = len;
			do{
				len--;
			}while(len > 0 && text[start+len] != ' ');
			// A word wider than the line has no space before it to go back to, so it keeps the line.
			if(len == 0) len = whole;
		}

		/// <summary>
		/// Returns the next line of text no wider than w minus both paddings (70-8 = 62 measured
		/// units), or null once all text is used; a line of exactly 62 is kept.
		/// </summary>
		private String NextPage(World wo){
			if(!(start+len < text.Length)) return null;
		    start += len;
			len=0;
			if(text[start] == ' ') start++;
			do{
				nextWord();
			}while(start + len<text.Length && wo.measureString(text.Substring(start,len)) < w-padding*2);
		    // The loop stops on the first word that reaches the limit, so an overshooting word is
		    // backed off to start the next line.
		    if(wo.measureString(text.Substring(start,len)) > w-padding*2) undoLastWord();
			return text.Substring(start,len);
		}

		public void handle(int command, int val, World w){
			// The pop comes before any push, so a message box pushed below is not removed by it.
			UIContainer.getContainer().pop();
			if(command == 0){ // craft
				// Money is checked before ingredients, so a player short of both sees only the
				// money message.
				if(w.crafts[val].val/2 > w.player_money){
					UIContainer.getContainer().push(new TextBox("Not enough money, human.",0,100,18,3,w));
				} else if(!w.crafts[val].CanCraftWithInventory(w.inventory)) {
					UIContainer.getContainer().push(new TextBox("Not enough resources, human.",0,100,18,3,w));
				} else {
					w.console.playCollect();
					w.player_money -= w.crafts[val].val/2;
					w.inventory.Add(w.crafts[val].dupe());
					for(int i=0; i<w.crafts[val].toCraft.Count; i++){
						w.removeFromInventory(w.crafts[val].toCraft[i],w.crafts[val].toCraft[i].count);
					}
					UIContainer.getContainer().push(new TextBox("You made the '"+w.crafts[val].name+"'.",0,100,18,3,w));
				}
			}
			if(command == 1){ // details
				string r = "craft requirements,";
				foreach(World.InventoryItem ingredient in w.crafts[val].toCraft){
					r += "\n"+ingredient.name + " x " + ingredient.count + "  (" + w.getNumberOfInInventory(ingredient.id) + ")";
				}
				UIContainer.getContainer().push(new ListBox(r,8,8,18,10,w));
			}
			
		}

		public override bool update(World w){
			int max = Math.Min(5,w.crafts.Count);
			if(Input2.GamePad0.Cross.Press){
				w.console.playMenuIn ();
				int cur = position+offset;
				OptionsList o = new OptionsList(this);
				if(w.crafts.Count > 0) {
					o.AddOption("Craft",0,cur);
					o.AddOption("Details",1,cur);
				}
				o.AddOption("back",2,cur);
				UIContainer.getContainer().push(o);
			}
			if(Input2.GamePad0.Circle.Press){
				w.console.playMenuOut();
				UIContainer.getContainer().pop(this);
			}
			if(Input2.GamePad0.Down.Press){
				w.console.playMove();
				// Down moves the cursor to the last visible row, then scrolls; with 8 recipes the
				// window stops at position 3, since 3+5 is not below 8.
				if(offset < max-1) 
					offset++;
				else if(position+5 < w.crafts.Count){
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
