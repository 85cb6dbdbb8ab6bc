// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.Core.Imaging: only the rectangle that
// the graphics stand-in gives as its viewport.
namespace Sce.PlayStation.Core.Imaging
{
	public struct ImageRect
	{
		public int X, Y, Width, Height;

		public ImageRect(int x, int y, int width, int height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}
	}
}
