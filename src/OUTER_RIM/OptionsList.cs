/*
 * Presents a menu of text entries anchored to the bottom of a 144-pixel-tall area, with a cursor
 * moved by Up and Down. Cross passes the selected entry's command and val to the CommandHandler
 * given at construction. In Inventory and Shop, that handler pops this list. Circle pops the list
 * only when canDismiss is true.
 */
using EntityEngine;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using System;
using System.Collections.Generic;

namespace OUTER_RIM
{
	public class OptionsList : UIComponent
	{
		/// <summary>
		/// One menu entry: its label plus the command and val handed back to the handler.
		/// </summary>
		private class Command
		{
			public int command;
			public int val;
			public string text;

			public Command(int command, int val, string text)
			{
				this.command = command;
				this.text = text;
				this.val = val;
			}
		}

		private int padding = 4;
		private int position;
		private int frame = 0;
		private List<Command> commands = new List<Command>();
		private CommandHandler ch;
		public bool canDismiss = true;

		public OptionsList (CommandHandler ch)
		{
			this.ch = ch;

		}

		public OptionsList (CommandHandler ch, bool canDismiss)
		{
			this.ch = ch;
			this.canDismiss = canDismiss;

		}

		public void AddOption(string text, int command, int val)
		{
			commands.Add(new Command(command, val, text));
		}

		public override void draw(World wo)
		{
			// The box is 2 + count rows of 8 pixels; e.g. three options make 5 rows starting at y
			// = 144 - 40 = 104.
			int start = 144 - (2 + commands.Count) * 8;
			wo.drawBox (0, start, 20, (2 + commands.Count));
			for (int i = 0; i < commands.Count; i++) {
				wo.drawText (commands [i].text, 8*2 + padding, start + 8 + i * 8);
				if (i == position)
					wo.drawText (">", 8 + padding, start + 8 + i * 8);
			}
			if (UIContainer.getContainer().isOnTop(this)) {
				frame++;
				wo.console.drawSprite(wo.console.width - 12, wo.console.height - 12, 18 + (frame % 5 == 0 ? 1:0), 6);
			}
		}

        public override bool update(World w)
		{
			if (Input2.GamePad0.Cross.Press)
			{
				w.console.playMenuIn ();
				// The handler may pop this list, but the input checks below still run in this same
				// call.
				ch.handle (commands [position].command, commands [position].val, w); 
			}

			if (Input2.GamePad0.Circle.Press && canDismiss)
			{
				w.console.playMenuOut ();
				UIContainer.getContainer ().pop(this);
			}

			// The cursor is clamped to the entry range and does not wrap around.
			if (Input2.GamePad0.Down.Press) {
				w.console.playMove ();
				if (position < commands.Count - 1)
					position++;
			}
			if (Input2.GamePad0.Up.Press) {
				w.console.playMove ();
				if (position > 0)
					position--;
			}
            return true;
		}


	}
}
