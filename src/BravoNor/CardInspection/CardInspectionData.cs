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
        /// Despite the name, this is an equality test on both fields, not an ordering.
        /// </summary>
        public bool CompareTo(CardInspectionData data)
        {
            return data.CardId == CardId && data.CreationSourceId == CreationSourceId;
        }
    }
}
