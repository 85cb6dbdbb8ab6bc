/*
 * Shows a plain text box that wraps its text into pages and reveals each page one character per
 * draw, or two while Cross is held. Once a page is fully shown, update advances on Cross. After
 * the last page, the box pops itself and, if a command was given, calls World.handle with that
 * command and -1 as the value.
 */
using EntityEngine;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using System;
using Sce.PlayStation.Core;

namespace OUTER_RIM
{
	public class TextBox : UIComponent
	{

		private int start;
		private int len;
		private String text;
		private int x,y,w,h;
		private int padding = 4;
		private int command;
		private int showing = 0;

		private int frame = 0; 

		public TextBox(String text, int x, int y, int w, int h, World wo)
		{
			this.text = text;
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
			this.command = -1;
			nextPage(wo);
		}

		public TextBox(String text, int x, int y, int w, int h, World wo, int command)
		{
			this.text = text;
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
			this.command = command;
			nextPage(wo);
		}

		public override void draw(World wo)
		{
			int speed = Input2.GamePad0.Cross.Down ? 2 : 1;

			wo.drawBox(x, y, w, h);

			// showing grows by speed on every draw, and Math.Min keeps the substring within the
			// page length.
			wo.drawText(text.Substring(start, Math.Min(showing += speed, len)), x + padding, y + padding);
			if (showing >= len && UIContainer.getContainer().isOnTop(this)) {
				frame++;
				wo.console.drawSprite(x + w*8 - 12, y + h*8 - 12, 18 + (frame % 5 == 0 ? 1:0), 6);
			}
		}

		private void nextWord()
		{
			do {
				len++;
			}while(start + len < text.Length && text[start + len] != ' ' && text[start + len] != '\n');
		}

		private void undoLastWord()
		{
			// Steps back to the previous space; a single word wider than the box keeps the page.
			int whole = len;
			do {
				len--;
			}while(len > 0 && text[start + len] != ' ');
			if (len == 0)
				len = whole;
		}

		/// <summary>
		/// Returns true when the text is used up. Otherwise it moves past the last page and one
		/// leading space, resets showing, and adds words until one of three things stops it: the
		/// width limit w*8 - 2*padding, the end of the text, or a newline.
		/// </summary>
		private bool nextPage (World wo)
		{
			if (start + len >= text.Length)
				return true;
			else {
				start += len;
				len = 0;
				showing = 0;
				if (text [start] == ' ')
					start++;
				do {
					nextWord ();
				} while(start + len < text.Length && wo.measureString (text.Substring (start, len)) < w*8 - padding * 2 && text [start + len] != '\n');
				if (wo.measureString (text.Substring (start, len)) > w*8 - padding * 2)
					undoLastWord ();

				return false;
			}
		}

		public override bool update(World w)
		{
			// Cross is ignored until the current page has been fully revealed.
			if (Input2.GamePad0.Cross.Press && showing >= len)
			{
				w.console.playMenuOut ();
				if(nextPage(w))
				{
					UIContainer.getContainer().pop(this);
					if(command != -1)
					{
						w.handle(command, -1, w);
					}
				}
			}
            return true;
		}
	}
}
