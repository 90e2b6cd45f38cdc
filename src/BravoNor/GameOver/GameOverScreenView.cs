/*
 * Unity view that holds the renderer showing the hero sprite on the game-over screen.
 */
using UnityEngine;

namespace BravoNor.GameOver
{
    public class GameOverScreenView : strange.extensions.mediation.impl.View
    {
        public SpriteRenderer HeroSprite;

        public void SetSprite(Sprite sprite)
        {
            HeroSprite.sprite = sprite;
        }
    }
}
