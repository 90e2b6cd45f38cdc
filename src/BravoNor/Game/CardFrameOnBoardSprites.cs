/*
 * Editor-assigned asset holding the front and back base sprites for water, highground and grass
 * lanes, which CardFrameOnBoardSpriteView reads.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class CardFrameOnBoardSprites : ScriptableObject
	{
		public Sprite WaterBaseFrontSprite;
		public Sprite WaterBaseBackSprite;
		public Sprite HighgroundBaseFrontSprite;
		public Sprite HighgroundBaseBackSprite;
		public Sprite GrassBaseFrontSprite;
		public Sprite GrassBaseBackSprite;
	}
}
