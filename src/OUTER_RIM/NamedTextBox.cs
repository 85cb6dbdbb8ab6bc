/*
 * Shows a dialogue box with a speaker name, a matching head portrait and a typewriter reveal of
 * the text, one wrapped page at a time. The constructor computes the first page. Each draw reveals
 * one more character, or two while Cross is held, by growing max. Once a page is fully shown,
 * update advances on Cross. After the last page, the box pops itself and, if a command was given,
 * passes command and val to World.handle.
 */
using EntityEngine;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using System;
using Sce.PlayStation.Core;

namespace OUTER_RIM
{
	public class NamedTextBox : UIComponent
	{

		private int start;
		private int len;
		private String text;
		private String name;
		private int x,y,w,h;
		private int padding = 4;
		private int command;
        private int val;
		private int max = 0;
		private int frame;

		public NamedTextBox(String name, String text, int x, int y, int w, int h, World wo)
		{
			this.text = text;
			this.name = name;
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
			nextPage(wo);
			this.command = -1;
		}

		public NamedTextBox(String name, String text, int x, int y, int w, int h, World wo, int command)
		{
			this.text = text;
			this.name = name;
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
			nextPage(wo);
			this.command = command;
		}

        public NamedTextBox(String name, String text, int x, int y, int w, int h, World wo, int command, int val)
        {
            this.text = text;
            this.name = name;
            this.x = x;
            this.y = y;
            this.w = w;
            this.h = h;
            nextPage(wo);
            this.command = command;
            this.val = val;
        }

		public override void draw(World wo)
		{
			// Picks the portrait index by exact match on the speaker name; a name not listed draws
			// no portrait.
			if (name.Equals ("Ned"))
				wo.heads.rawdraw (0, 0, 0, wo.console, 0, 0, 20, 20);
			else if (name.Equals ("Pim"))
				wo.heads.rawdraw (0, 0, 1, wo.console, 0, 0, 20, 20);
			else if (name.Equals ("Mira"))
				wo.heads.rawdraw (0, 0, 2, wo.console, 0, 0, 20, 20);
			else if (name.Equals ("Cptn Vee"))
				wo.heads.rawdraw (0, 0, 3, wo.console, 0, 0, 20, 20);
			else if (name.Equals ("Oskar"))
				wo.heads.rawdraw (0, 0, 4, wo.console, 0, 0, 20, 20);
			else if (name.Equals ("Lenny"))
				wo.heads.rawdraw (0, 0, 5, wo.console, 0, 0, 20, 20);
			else if (name.Equals ("Glorvib"))
				wo.heads.rawdraw (0, 0, 6, wo.console, 0, 0, 20, 20);
			else if (name.Equals ("Door"))
				wo.heads.rawdraw (0, 0, 7, wo.console, 0, 0, 20, 20);
			else if (name.Equals ("Alien"))
				wo.heads.rawdraw (0, 0, 8, wo.console, 0, 0, 20, 20);
			else if (name.Equals ("Mission Report"))
				wo.heads.rawdraw (0, 0, 9, wo.console, 0, 0, 20, 20);
			else if (name.Equals ("Jonas Reed"))
				wo.heads.rawdraw (0, 0, 10, wo.console, 0, 0, 20, 20);

			int speed = Input2.GamePad0.Cross.Down ? 2 : 1;

			wo.drawBox(x, y, w, h);
			wo.drawText(name, x + padding, y + padding);
			// max grows by speed on every draw and is clamped to len here, which gives the
			// typewriter effect; nextPage resets max to 0.
			wo.drawText(text.Substring(start, Math.Min(len, max += speed)), x + padding, y + padding*2 + 4);
			// The blinking continue marker appears only when the page is fully revealed and this
			// box is on top of the UI stack.
			if (max >= len && UIContainer.getContainer().isOnTop(this)) {
				frame++;
				wo.console.drawSprite(x + w*8 - 12, y + h*8 - 12, 18 + (frame % 5 == 0 ? 1:0), 6);
			}
		}

		/// <summary>
		/// A newline ends a word just as a space does.
		/// </summary>
		private void nextWord()
		{
			do {
				len++;
			}while(start + len < text.Length && text[start + len] != ' ' && text[start + len] != '\n');
		}

		private void undoLastWord()
		{
			do {
				len--;
			}while(text[start + len] != ' ');
		}

		/// <summary>
		/// Returns true when no text remains. Otherwise it moves start past the previous page and
		/// skips one leading space or newline. It then adds words until one of three things
		/// happens: the text measures at least w*8 - 2*padding pixels (w counts 8-pixel cells), the
		/// text ends, or a newline follows. Finally it backs off the last word if the width limit
		/// was reached.
		/// </summary>
		private bool nextPage (World wo)
		{
			max = 0;
			if (start + len >= text.Length)
				return true;
			else {
				start += len;
				len = 0;
				if (text [start] == ' ' || text[start + len] == '\n')
					start++;
				do {
					nextWord ();
				} while(start + len < text.Length && wo.measureString (text.Substring (start, len)) < w*8 - padding * 2 && text [start + len] != '\n');
				if (wo.measureString (text.Substring (start, len)) >= w*8 - padding * 2)
					undoLastWord ();

				return false;
			}
		}

		public override bool update(World w)
		{
			// Cross is ignored until the whole page has been revealed.
			if (Input2.GamePad0.Cross.Press && max >= len)
			{
				w.console.playMenuOut ();
				if(nextPage(w))
				{
                    UIContainer.getContainer().pop(this);
                    if (command != -1)
                        w.handle(command, val, w);
				}
			}
            return true;
		}
	}
}
