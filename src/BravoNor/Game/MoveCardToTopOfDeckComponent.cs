/*
 * Game event component placed in the editor. It stores a turn number, a faction and a card, and
 * turns them into a MoveCardToTopOfDeckConfig.
 */
using BravoNor.Core.Data;
using UnityEngine;
using BravoNor.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
    [AddComponentMenu ("Game Event - Move To Top Of Deck")]
    public class MoveCardToTopOfDeckComponent : GameEventDataComponent
    {
        public int TurnNumber;
        public FactionType PlayerFaction;
        public CardEntry Card = new CardEntry ();

        /// <summary>
        /// Builds a new config on each call from the card's guid, the faction and the turn number.
        /// </summary>
        public override GameEventConfig ToGameEventConfig (string nodeId)
        {
            return new MoveCardToTopOfDeckConfig ()
            {
                CardGuid = Card.CardGuid,
                PlayerFaction = PlayerFaction,
                TurnNumber = TurnNumber
            };
        }

        /// <summary>
        /// Writes no localized strings for this event.
        /// </summary>
        public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId)
        {
        }
    }
}
