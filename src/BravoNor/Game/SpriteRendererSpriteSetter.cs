/*
 * Adapts a SpriteRenderer to SpriteSetter so icon code can assign its sprite without knowing the
 * renderer type.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class SpriteRendererSpriteSetter : SpriteSetter
	{
		readonly SpriteRenderer Renderer;
		public SpriteRendererSpriteSetter(SpriteRenderer renderer)
		{
			Renderer = renderer;
		}

		public Sprite sprite
		{
			set { Renderer.sprite = value; }
		}
	}
}
