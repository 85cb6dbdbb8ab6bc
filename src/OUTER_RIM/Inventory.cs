/*
 * Shows the inventory as a five-row scrolling list, with the selected item's name, value and
 * word-wrapped description, and money capped at 999999. Cross opens an OptionsList with this
 * object as its handler, and the chosen command comes back through handle. The selected item is
 * inventory[position + offset], where position is the first visible index and offset is the cursor
 * row.
 */
using EntityEngine;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using System;

namespace OUTER_RIM
{
	public class Inventory : UIComponent, CommandHandler
	{
		/// <summary>
		/// start and len mark the slice of the description being wrapped; draw resets both before
		/// wrapping.
		/// </summary>
		private int start;
		private int len;
		private String text;
		private int padding = 4;
		/// <summary>
		/// Wrap width in pixels; lines must measure under w - 2*padding.
		/// </summary>
		private int w = 70;
		private int position;
		private int offset;

		public override void draw(World wo)
		{
			wo.plates.rawdraw(0, 0, 0, wo.console, 0, 0, 20, 20);
			int max = Math.Min(5, wo.inventory.Count);
			for (int i = 0; i < max; i++) {
				World.InventoryItem item = wo.inventory [i + position];
				wo.drawText (item.name, 8*3 + padding, (11+i) * 8);
				wo.drawNumber (item.count, 8 *16 + padding, (11+i) * 8);
				if(i == offset)
					wo.drawText (">", 8*2 + padding, (11+i) * 8);
				if (wo.inventory [i + position].equiped)
					wo.drawText ("E", 8 * 1 + padding, (11+i) * 8);
			}
			if (wo.inventory.Count != 0) {
				World.InventoryItem item = wo.inventory [offset + position];
				text = item.description;
				start = 0;
				len = 0;
				String next = NextPage (wo);
				int lines = 0;
				while (next != null) {
					wo.drawText (next, 8 + padding, 8 * (4 + lines++));
					next = NextPage (wo);
				}
				wo.drawText (item.name, 8 + padding, 8 * 2);
				wo.drawNumber (item.val, 8*19 - 17, 8 * 2);
			} else {
				wo.drawText ("Empty", 8 + padding, 8 * 2);
			}
			wo.drawNumber (Math.Min (999999L, wo.player_money), 8 * 19 - 17, 8 * 7);
		}

		private void nextWord()
		{
			do {
				len++;
			}while(start + len < text.Length && text[start + len] != ' ');
		}

		private void undoLastWord()
		{
			do {
				len--;
			}while(text[start + len] != ' ');
		}

		/// <summary>
		/// Returns null once start + len reaches the end of the text. Otherwise it skips one
		/// leading space, adds whole words while the line measures under the limit, and drops the
		/// last word if the line ends up wider.
		/// </summary>
		private String NextPage(World wo)
		{
			if (start + len >= text.Length)
				return null;
			else {
				start += len;
				len = 0;
				if (text [start] == ' ')
					start++;
				do {
					nextWord ();
				} while(start + len < text.Length && wo.measureString (text.Substring (start, len)) < w - padding * 2);
				if(wo.measureString (text.Substring(start, len)) > w - padding * 2)
					undoLastWord ();

				return text.Substring (start, len);
			}
		}

		public void handle(int command, int val, World w)
		{
			// The top of the stack is the OptionsList that called this method, so it is popped
			// first; command 3 (back) does nothing more.
			UIContainer.getContainer().pop();
			if (command == 0) {
				w.unequip (w.inventory [val]);
			}
			if (command == 1) {
				w.equip (w.inventory [val]);
			}
			if (command == 2) {
				// Removing an item resets the scroll so the cursor cannot point past the shortened
				// list.
				position = 0;
				offset = 0;
				w.inventory.RemoveAt (val);
			}
		}

        public override bool update(World w)
		{
			int max = Math.Min(5, w.inventory.Count);

			if (Input2.GamePad0.Cross.Press)
			{
				w.console.playMenuIn ();
				int real = position + offset;
				OptionsList ol = new OptionsList (this);
				if (w.inventory.Count > 0) {
					if (w.inventory [real].type == 1) {
						if (w.inventory [real].equiped) {
							ol.AddOption ("Unequip", 0, real);
						} else {
							ol.AddOption ("Equip", 1, real);
						}
					}
				}
				if (w.inventory.Count > 0)
					ol.AddOption ("Discard", 2, real);
				ol.AddOption ("back", 3, real);
				UIContainer.getContainer ().push (ol);
			}
				
			if (Input2.GamePad0.Circle.Press)
			{
				w.console.playMenuOut ();
				UIContainer.getContainer ().pop(this);
			}

			if (Input2.GamePad0.Down.Press)
			{
				w.console.playMove ();
				// Down first moves the cursor within the visible rows, then scrolls the list; e.g.
				// with 8 items, position stops at 3, showing items 3..7.
				if (offset < max - 1)
					offset++;
				else if (position + 5 < w.inventory.Count)
					position++;
			}
			if (Input2.GamePad0.Up.Press)
			{
				w.console.playMove ();
				if (offset > 0)
					offset--;
				else if (position > 0)
					position--;
			}
            return true;
		}
	}
}
