/*
 * Turns a possibly missing icon sprite asset into a usable IconSprites, substituting
 * NullIconSprites when it is null.
 */
namespace BravoNor.Game
{
	public abstract class IconSpriteGetter
	{
		protected IconSpriteGetter()
		{
		}

		public static IconSprites GetValidIconSprites(CardFrameIconSprites iconSprites)
		{
			if (iconSprites == null) { return new NullIconSprites(); }
			return iconSprites;
		}
	}
}
