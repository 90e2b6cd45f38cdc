/*
 * Scriptable asset that lists a deck's cards with copy counts and converts them into DeckData,
 * which is also what it returns as its JSON object. Each entry adds its card GUID once per copy,
 * either to the main deck list or to the superpower override list.
 */
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class DeckAsset : ScriptableObject, JsonEnabledAssetProcessor, DeckDataConverter
    {
        public FactionType Faction;
        public CardEntryGroup Cards = new CardEntryGroup();
        public CardEntryGroup SuperpowerOverrides = new CardEntryGroup();

        public DeckData ToDeckData()
        {
            var deckData = new DeckData();

            AddCardsToList(Cards.CardEntries, deckData.MainDeckCardIds);
            AddCardsToList(SuperpowerOverrides.CardEntries, deckData.SuperpowerOverrideCardIds);

            return deckData;
        }

        private void AddCardsToList(IEnumerable<CardEntry> cardEntries, ICollection<int> cardIdList)
        {
            foreach (var cardEntry in cardEntries)
            {
                // Repeats the GUID NumCopies times; for example, an entry with 3 copies of GUID 42
                // adds 42, 42, 42, and a zero or negative count adds nothing.
                for (var i = 0; i < cardEntry.NumCopies; i++)
                {
                    cardIdList.Add(cardEntry.CardGuid);
                }
            }
        }

        public object ToJsonObject()
        {
            return ToDeckData();
        }
    }
}
