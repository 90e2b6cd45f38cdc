/*
 * Inspector-set game event that exports a ForceSuperpowerDrawConfig for one faction, listing the
 * chosen superpower cards by CardGuid. It writes no localized strings.
 */
using BravoNor.Core.Data;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
    [AddComponentMenu("Game Event - Superpower Draw Order")]
    public class SuperpowerDrawOrderEventComponent : GameEventDataComponent
    {
        public Engine.FactionType PlayerFaction;

        public List<CardEntry> Cards = new List<CardEntry>();

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            var config = new ForceSuperpowerDrawConfig
            {
                PlayerFaction = this.PlayerFaction
            };

            // Ids are appended in list order, so the Inspector order is the order in CardIds.
            // Duplicates are kept, and an empty list leaves CardIds empty.
            foreach (CardEntry entry in this.Cards)
            {
                config.CardIds.Add(entry.CardGuid);
            }

            return config;
        }

        public override void GenerateLocalizedStrings(Utilities.LocalizedStringWriter writer, string nodeId)
        {
        }
    }
}
