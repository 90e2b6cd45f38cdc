/*
 * Releases the prefabs loaded for a hero's view through the injected ResourceLoader. The avatar
 * prefab is released by the avatar's PrefabPath, and the block prefab by the hero's block prefab
 * path.
 */
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Game
{
    public class HeroAssetUnloader
    {
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        public void UnloadHero(HeroView hero)
        {
            UnloadHeroAvatar(hero.GetAvatar());
            UnloadHeroBlockPrefab(hero);
        }

        private void UnloadHeroBlockPrefab(HeroView hero)
        {
            GameObject block = hero.GetBlockObject();
            // The block prefab is released only when the hero currently has a block object.
            if (block != null)
            {
                ResourceLoader.UnloadAsset(hero.GetBlockPrefabPath());
            }
        }

        public void UnloadHeroAvatar(HeroAvatarView avatar)
        {
            if (avatar != null)
            {
                ResourceLoader.UnloadAsset(avatar.PrefabPath);
            }
        }
    }
}
