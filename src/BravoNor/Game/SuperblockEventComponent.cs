/*
 * Inspector-set game event that, when exported, becomes a SuperblockEventConfig carrying the turn
 * number, the faction and the CardGuid of the chosen card. It writes no localized strings.
 */
using JetBrains.Annotations;
using BravoNor.Core.Data;
using UnityEngine;

namespace BravoNor.Game
{
    [AddComponentMenu("Game Event - Force Superblock")]
    public class SuperblockEventComponent : GameEventDataComponent
    {
        public int TurnNumber;

        public Engine.FactionType Faction;

        public CardEntry CardToDraw;

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            var forceSuperblockConfig = new SuperblockEventConfig()
            {
                TurnNumber = TurnNumber,
                Faction = Faction,
                CardToDrawId = CardToDraw.CardGuid
            };
            return forceSuperblockConfig;
        }

        public override void GenerateLocalizedStrings(Utilities.LocalizedStringWriter writer, string nodeId)
        {
        }
    }
}
