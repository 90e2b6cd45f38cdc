/*
 * Wraps a GameObject's sprite-drawing component in a SpriteSetter. A missing object, or one with
 * neither component, yields a setter that ignores sprites.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Game
{
	public static class SpriteSetterFactory
	{
		public static SpriteSetter CreateSpriteSetter(GameObject gameObject)
		{
			if (null == gameObject) { return new NullSpriteSetter(); }

			// When an object has both components, the SpriteRenderer takes priority over a UI
			// Image.
			SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
			if (null != spriteRenderer)
			{
				return new SpriteRendererSpriteSetter(spriteRenderer);
			}

			Image image = gameObject.GetComponent<Image>();
			if (null != image)
			{
				return new ImageSpriteSetter(image);
			}

			return new NullSpriteSetter();
		}
	}
}
