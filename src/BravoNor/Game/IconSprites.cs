/*
 * Looks up the sprite for a given card frame icon type.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public interface IconSprites
	{
		Sprite GetSpriteByType(CardFrameIconType type);
	}
}
