/*
 * Pairs a card id with the id of its creation source in a serializable struct, so it is copied on
 * assignment and both ids default to zero when unset.
 */
using System;

using BravoNor.Game;

namespace BravoNor.CardInspection
{
    [Serializable]
    public struct CardInspectionData
    {
        public int CardId;
        public int CreationSourceId;

        public CardInspectionData(int cardId, int creationSourceId)
        {
            CardId = cardId;
            CreationSourceId = creationSourceId;
        }

        /// <summary>
        /// An equality test on both fields.
        /// </summary>
        public bool Matches(CardInspectionData data)
        {
            return data.CardId == CardId && data.CreationSourceId == CreationSourceId;
        }
    }
}
