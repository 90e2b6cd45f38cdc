/*
 * Builds the PVP game screen from its own prefab and derives the presence key from the mode in the
 * injected PvpModel.
 */
using BravoNor.Engine;
using BravoNor.Multiplayer.Networking;
using BravoNor.Social;
using System;

namespace BravoNor.Game
{
	public class PVPScreenBuilder : GameScreenBuilder
    {
        [Inject]
        public PvpModel PvpModel { private get; set; }

        protected override String GetScreenPrefabPath()
        {
            return "Prefabs/UI/Game/PVPGame";
        }

        protected override HeroesPresenceKey GetPresenceKey()
        {
            // Casual and Ranked each get their own key. Any other mode falls back to the generic
            // PVP key.
            if (PvpModel.Mode == PvpMode.Casual)
            {
                return HeroesPresenceKey.GamePvpCasual;
            }
            else if (PvpModel.Mode == PvpMode.Ranked)
            {
                return HeroesPresenceKey.GamePvpRanked;
            }

            return HeroesPresenceKey.GamePvp;
        }
	}
}
