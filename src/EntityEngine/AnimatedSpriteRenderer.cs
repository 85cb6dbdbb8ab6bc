namespace EntityEngine
{
	/// <summary>
	/// One 16 by 16 sprite, animated and flashing as a large ship one tile big.
	/// </summary>
	public class AnimatedSpriteRenderer : LargeShipRenderer
	{
		public AnimatedSpriteRenderer() : base(1, 1)
		{
		}
	}
}
