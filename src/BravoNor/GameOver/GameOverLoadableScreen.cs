/*
 * Shows, on the loaded game-over screen, the sprite of the winning side's hero: the player's hero
 * when GameWon is set, otherwise the opponent's. The sprite is read from a hero prefab under
 * "Prefabs/VersusHeroes/".
 */
using BravoNor.Common;
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.GameOver
{
    public class GameOverLoadableScreen : PrefabListLoadableScreen
    {
        public GameConfigUtils GameConfigUtils { get; set; }
        public ResourceLoader ResourceLoader { get; set; }
        public bool GameWon { get; set; }

        /// <summary>
        /// Runs for each instantiated prefab in the list. Only prefabs carrying a
        /// GameOverScreenView receive the sprite; the hero prefab is still loaded for every one.
        /// </summary>
        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            string heroId = GameWon ? GameConfigUtils.GetPlayerHeroId() : GameConfigUtils.GetOpponentHeroId();
            var spriteRenderer = ResourceLoader.LoadPrefab<SpriteRenderer>("Prefabs/VersusHeroes/" + heroId);
            Sprite heroSprite = spriteRenderer.sprite;

            var screenView = instantiatedObject.GetComponent<GameOverScreenView>();
            if(screenView != null)
            {
                screenView.SetSprite(heroSprite);
            }
        }
    }
}
