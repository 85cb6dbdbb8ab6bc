/*
 * Keeps a single shared stack of UI components, with index 0 as the top. update offers input from
 * the top down and stops at the first component that returns true; every component shown returns
 * true, so only the top one updates. draw paints from the bottom up so the top component appears
 * last.
 */
using EntityEngine;
using System.Collections.Generic;

namespace OUTER_RIM
{
	public class UIContainer
	{
		private List<UIComponent> stack;
		private static UIContainer single;

		public static UIContainer getContainer()
		{
			if (single == null)
			{
				single = new UIContainer();
			}

			return single;
		}

		public int getStackSize()
		{
			return this.stack.Count;
		}

		private UIContainer()
		{
			this.stack = new List<UIComponent>();
		}

		public bool isOnTop(UIComponent comp)
		{
			// Reads index 0, so the stack must not be empty when this is called.
			return this.stack[0] == comp;
		}

		public void push(UIComponent comp)
		{
			this.stack.Insert(0, comp);
		}

		public void pop()
		{
			this.stack.RemoveAt(0);
		}

		public void pop(UIComponent comp)
		{
			this.stack.Remove(comp);
		}

		public void flush()
		{
			this.stack.Clear();
		}

		public void flushToSize(int i)
		{
			while (this.stack.Count > i) this.pop();
		}

		public bool update(World w)
		{
			for (int i = 0; i < this.stack.Count; i++)
				if (this.stack[i].update(w)) return true;
			return false;
		}

		public void draw(World w)
		{
			for (int i = this.stack.Count - 1; i >= 0; i--)
				stack[i].draw(w);
		}
	}
}
