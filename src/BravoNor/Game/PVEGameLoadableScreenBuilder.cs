/*
 * Builds the PVE game screen from its own prefab and picks the presence key from the player's
 * faction in the injected GameConfig.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Social;
using BravoNor.UI;
using System;

namespace BravoNor.Game
{
	public class PVEGameLoadableScreenBuilder : GameScreenBuilder
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        protected override String GetScreenPrefabPath()
        {
            return "Prefabs/UI/Game/PVEGame";
        }

        protected override HeroesPresenceKey GetPresenceKey()
        {
            // Plants and Zombies each map to a faction-specific key. Any other faction falls back
            // to the generic PVE key.
            if (GameConfig.PlayerSelectionData.Faction == FactionType.Plants)
            {
                return HeroesPresenceKey.GamePvePlant;
            }
            else if (GameConfig.PlayerSelectionData.Faction == FactionType.Zombies)
            {
                return HeroesPresenceKey.GamePveZombie;
            }

            return HeroesPresenceKey.GamePve;
        }
    }
}
