/*
 * IconSprites that returns no sprite for any icon type, used when no sprite asset is assigned.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class NullIconSprites : IconSprites
    {
        public NullIconSprites()
        {
        }

		public Sprite GetSpriteByType(CardFrameIconType type)
		{
			return null;
		}
	}
}
