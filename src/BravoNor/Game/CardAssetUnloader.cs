/*
 * Releases what a card view holds before the view is destroyed. UnloadAssets first has each
 * effect-visual factory under the card's game object remove its entries from the shared resource
 * cache. It then unloads the avatar prefab through the resource loader and removes the in-hand
 * sprite from the cache by its asset path.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
    public class CardAssetUnloader
    {
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public ResourceCache ResourceCache { private get; set; }

        public void UnloadAssets(CardView card)
        {
            UnloadEffectVisuals(card);
            UnloadCard(card);
        }

        private void UnloadCard(CardView card)
        {
            UnloadAvatar(card);
            UnloadInHandSprite(card);
        }

        private void UnloadInHandSprite(CardView card)
        {
            string path = card.GetInHandSpriteAssetPath();
            ResourceCache.UncacheResource(path);
        }

        private void UnloadAvatar(CardView card)
        {
            CardAvatarView avatar = card.GetAvatar();
            string prefabPath = avatar.GetPrefabPath();
            ResourceLoader.UnloadAsset(prefabPath);
        }

        private void UnloadEffectVisuals(CardView card)
        {
            GameObject cardGameObject = card.GetGameObject();
            // GetComponentsInChildren also checks the card's own object. With no factories the
            // array is empty and the loop does nothing.
            EffectVisualFactory[] effectFactories = cardGameObject.GetComponentsInChildren<EffectVisualFactory>();
            for (int i = 0; i < effectFactories.Length; i++)
            {
                effectFactories[i].Uncache(ResourceCache);
            }
        }
    }
}
