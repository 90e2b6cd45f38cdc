/*
 * Finds where a sprite's centre lies inside its texture, in normalised 0 to 1 coordinates.
 */
using UnityEngine;

namespace BravoNor.Utilities.Graphics
{
	public static class SpriteUtils
	{
		public static Vector2 GetSpriteCenterInTexture(Sprite sprite)
		{
			// For example, a textureRect from x 64 to x 192 has a centre at 128; in a 512-wide
			// texture, x becomes 0.25.
			var centerX = ((sprite.textureRect.xMin + sprite.textureRect.xMax) / 2f);
			var centerY = ((sprite.textureRect.yMin + sprite.textureRect.yMax) / 2f);
			var width = sprite.texture.width;
			var height = sprite.texture.height;
		
			// Float division: a zero-sized texture gives infinity or NaN rather than throwing.
			return new Vector2
			{
				x = centerX / width,
				y = centerY / height,
			};
		}
	}
}
