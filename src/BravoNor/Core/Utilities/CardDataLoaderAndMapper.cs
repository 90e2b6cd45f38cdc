using System;
using System.Collections.Generic;
using BravoNor.Core.Serialization;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Reads the card list (a JSON object from card guid to card object), builds each card's
    /// backing entity in the CardDatabase and hands the parsed CardData to the setter.
    /// </summary>
    public class CardDataLoaderAndMapper
    {
        private readonly JsonWrapper JsonWrapper;
        private readonly CardDataSetter CardDataSetter;
        private readonly CardDatabase CardDatabase;

        [Construct]
        public CardDataLoaderAndMapper(JsonWrapper jsonWrapper, CardDataSetter cardDataSetter, CardDatabase cardDatabase)
        {
            JsonWrapper = jsonWrapper;
            CardDataSetter = cardDataSetter;
            CardDatabase = cardDatabase;
        }

        public virtual void LoadAndMapAllCards(string cardsJson)
        {
            var cards = JsonWrapper.Deserialize(cardsJson) as Dictionary<string, object>;
            if (cards == null)
            {
                throw new FormatException("The card list is not a JSON object of cards");
            }
            foreach (var card in cards)
            {
                int guid = int.Parse(card.Key);
                var cardData = CardData.ParseCardData(card.Value as Dictionary<string, object>, guid, CardDatabase);
                CardDataSetter.SetCardData(guid, cardData);
            }
        }
    }
}
