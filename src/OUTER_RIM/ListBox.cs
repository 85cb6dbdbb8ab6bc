/*
 * Draws a box at x, y of w by h units and fills it with text wrapped to the box width, cutting
 * lines at newlines as well as at spaces; Cross or Circle closes it.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using EntityEngine;

namespace OUTER_RIM
{
	public class ListBox : UIComponent
	{
		int padding = 4;
		int start = 0;
		int len = 0;
		string text;
		int x;
		int y;
		int w;
		int h;

		public ListBox (string text, int x, int y,int w, int h, World wo)
		{
			this.text = text;
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
		}

		public override void draw(World wo){
			wo.drawBox(x,y,w,h);
			// Wrapping state is reset every frame, since draw walks the whole text again each
			// time.
			start = 0;
			len = 0;
			string cur = NextPage(wo);
			int curline = 0;
			while(cur != null){
				wo.drawText(cur,x+padding,(y+8*curline++)+padding);
				cur = NextPage(wo);
			}
		}

		/*
		 * String methods
		 */
		
		private bool nextWord(){
			do{
				len++;
				// Reaching a newline is reported, so NextPage ends the line there even if more
				// text would fit.
				if(start+len<text.Length && text[start+len] == '\n') {
				    return true;
				}
			}while(start+len < text.Length && text[start+len] != ' ' && text[start+len] != '\n');
			return false;
		}
		
		private void undoLastWord(){
			int whole = len;
			do{
				len--;
			}while(len > 0 && text[start+len] != ' ' && text[start+len] != '\n'); 
			// A word wider than the line keeps the line, even after a newline.
			if(len == 0) len = whole;
		}
		
		private String NextPage(World wo){
			if(!(start+len < text.Length)) return null;
			start += len;
			len=0;
			if(text[start] == ' ') start++;
			do{
				if(nextWord()) {
					break;
				}
			}while(start + len<text.Length && wo.measureString(text.Substring(start,len)) < w*8-padding*2);
			// The width limit is in units of eight: a box with w = 18 wraps at 18*8 - 8 = 136
			// measured units.
			if(wo.measureString(text.Substring(start,len)) > w*8-padding*2) undoLastWord();
			return text.Substring(start,len);
		}

		public override bool update(World w){
			if(Input2.GamePad0.Cross.Press || Input2.GamePad0.Circle.Press){
				w.console.playMenuOut ();
				UIContainer.getContainer().pop(this);
			}
			return true;
		}
	}
}
