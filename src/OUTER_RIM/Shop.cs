/*
 * Runs a shop screen with two modes selected by want: browsing while want is -1, and choosing a
 * quantity otherwise. Browsing lists five items with how many of each the player owns, plus the
 * selected item's wrapped description and the player's money. Cross opens an OptionsList, and its
 * Buy entry returns through handle to switch modes. In quantity mode, Left and Right set numToBuy
 * and Cross attempts the purchase.
 */
using EntityEngine;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using System;

namespace OUTER_RIM
{
	public class Shop : UIComponent, CommandHandler
	{
		private int start;
		private int len;
		private String text;
		private int padding = 4;
		private int w = 70;
		private int position;
		private int offset;
		/// <summary>
		/// Quantity shown in the buy panel, kept within 0..99; handle starts it at 0.
		/// </summary>
		private int numToBuy = 1;
		/// <summary>
		/// Set to the chosen index when buying starts, or -1 while browsing; it is only compared
		/// with -1, and the purchase uses position + offset.
		/// </summary>
		private int want = -1;

		public override void draw(World wo)
		{
			wo.plates.rawdraw(0, 0, 0, wo.console, 0, 0, 20, 20);
			int max = Math.Min(5, wo.shop.Count);
			for (int i = 0; i < max; i++) {
				World.InventoryItem item = wo.shop [i + position];
				wo.drawText (item.name, 8*3 + padding, (11+i) * 8);
				wo.drawNumber (wo.getNumberOfInInventory (item.id), 8* 16 + padding, (11+i) * 8);
				if(i == offset)
					wo.drawText (">", 8*2 + padding, (11+i) * 8);
			}
			wo.drawNumber (Math.Min (999999L, wo.player_money), 8 * 19 - 17, 8 * 7);
			if (wo.shop.Count != 0) {
				World.InventoryItem item = wo.shop [offset + position];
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
				// The quantity panel overlays plate 18 with the count and the total cost; e.g. 3
				// units of an item valued 40 show 120.
				if (want != -1) {
					wo.plates.rawdraw(0, 0, 18, wo.console, 0, 0, 20, 20);
					wo.drawNumber(numToBuy, 48, 64);
					wo.drawNumber(item.val*numToBuy, 127, 64);
				}
			} else {
				wo.drawText ("Empty", 8 + padding, 8 * 2);
			}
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
		/// Same greedy word wrap as in Inventory: returns the next line under w - 2*padding pixels,
		/// or null at the end of the description.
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
			// Pops the OptionsList that invoked this method; command 1 (back) does nothing else.
			UIContainer.getContainer().pop();
			if (command == 0) {
				numToBuy = 0;
				want = val;
			}
		}

        public override bool update(World w)
		{
			int max = Math.Min(5, w.shop.Count);
			if (want == -1) {
				if (Input2.GamePad0.Cross.Press) {
					w.console.playMenuIn ();
					int real = position + offset;
					OptionsList ol = new OptionsList (this);
                    if (w.shop.Count > 0)
                        ol.AddOption("Buy", 0, real);
					ol.AddOption ("back", 1, real);
					UIContainer.getContainer ().push (ol);
				}
				
				if (Input2.GamePad0.Circle.Press) {
					w.console.playMenuOut ();
					UIContainer.getContainer ().pop (this);
				}

				if (Input2.GamePad0.Down.Press) {
					w.console.playMove ();
					if (offset < max - 1)
						offset++;
					else if (position + 5 < w.shop.Count)
						position++;
				}
				if (Input2.GamePad0.Up.Press) {
					w.console.playMove ();
					if (offset > 0)
						offset--;
					else if (position > 0)
						position--;
				}
			}
			else {
				if (Input2.GamePad0.Right.Press) {
					w.console.playMove ();
					if (numToBuy < 99)
						numToBuy++;
				}
				if (Input2.GamePad0.Left.Press) {
					w.console.playMove ();
					if (numToBuy > 0)
						numToBuy--;
				}
				if (Input2.GamePad0.Cross.Press) {
					// Confirming a quantity of 0 buys nothing and returns to browsing, because
					// want is reset in every case.
					if (numToBuy != 0) {
						// The total cost is val * numToBuy; e.g. val 25 and 4 units need at least
						// 100 money. The bought stack comes from dupe(numToBuy).
						if (w.shop [position + offset].val * numToBuy <= w.player_money) {
							w.console.playCollect ();
							w.player_money -= w.shop [position + offset].val * numToBuy;
							w.addToInventory (w.shop [position + offset].dupe (numToBuy));
							UIContainer.getContainer ().push (new TextBox ("You bought " + numToBuy + " '" + w.shop [position + offset].name + "'.", 0, 100, 18, 3, w));
						} else {
							w.console.playMenuOut ();
							UIContainer.getContainer ().push (new TextBox ("Not enough money, human.", 0, 100, 18, 3, w));
						}
					}
					want = -1;
				} 
				if (Input2.GamePad0.Circle.Press) {
					w.console.playMenuOut ();
					want = -1;
				}

			}
            return true;
		}
	}
}
