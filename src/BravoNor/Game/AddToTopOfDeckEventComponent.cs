/*
 * Turns a designer-placed list of cards into an AddCardToTopOfDeckConfig for the chosen player
 * faction. Each card's GUID is copied in list order, with duplicates kept. An empty list yields a
 * config with no card ids, and the component writes no localized strings.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    [AddComponentMenu("Game Event - Add To Top Of Deck")]
    public class AddToTopOfDeckEventComponent : GameEventDataComponent
    {
        public FactionType PlayerFaction;

        public List<CardEntry> Cards = new List<CardEntry>();

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            var config = new AddCardToTopOfDeckConfig {PlayerFaction = PlayerFaction};

            foreach (CardEntry entry in Cards)
            {
                config.CardIds.Add(entry.CardGuid);
            }

            return config;
        }

        public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId)
        {
            // No strings needed
        }
    }
}
