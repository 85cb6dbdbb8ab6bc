// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.Core (maths types), for building and
// running the game here. Not the SDK: it holds only the types and members that the game calls.
namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X, Y;

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}
	}

	public struct Vector2i
	{
		public int X, Y;

		public Vector2i(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	public struct Vector4
	{
		public float X, Y, Z, W;

		public Vector4(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}
	}

	/// <summary>
	/// A transform handed to a shader; nothing here computes with it.
	/// </summary>
	public struct Matrix4
	{
		public static readonly Matrix4 Identity = new Matrix4();
	}
}
