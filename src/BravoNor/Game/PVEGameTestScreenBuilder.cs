/*
 * Builds the PVE test game screen from its own prefab. It always reports the generic PVE presence,
 * whatever the faction.
 */
using BravoNor.Common;
using BravoNor.UI;
using System;
using BravoNor.Audio;
using BravoNor.Social;

namespace BravoNor.Game
{
	public class PVEGameTestScreenBuilder : GameScreenBuilder
    {
        protected override String GetScreenPrefabPath()
        {
            return "Prefabs/UI/Game/PVEGameTest";
        }

        protected override HeroesPresenceKey GetPresenceKey()
        {
            return HeroesPresenceKey.GamePve;
        }
    }
}
