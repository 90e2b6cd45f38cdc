/*
 * Builds per-card inventory ceilings from a JSON card list and answers limit and PVE-award queries
 * from them. The constructor parses at once. Only cards whose Set is "Silver" are recorded, with a
 * ceiling of MaxPower for type 6 and MaxNonpower for any other type. Any other card id gets
 * MaxGoldCard as its limit and is not PVE-awardable.
 */
using System;
using System.Collections.Generic;
using MiniJSON;


namespace ValidationAndParsing {
    public class EditorCardDataProvider : ICardDataProvider {
        private const int PowerCardType = 6;
        public const int MaxPower = 1;
        public const int MaxNonpower = 4;
        public const int MaxGoldCard = int.MaxValue;
        private const string SilverSet = "Silver";

        /// <summary>
        /// Static, so every instance shares and adds to one table. A later parse overwrites entries
        /// with the same Guid and keeps all other earlier entries.
        /// </summary>
        private static readonly Dictionary<string, CardData> CardDataDictionary = new Dictionary<string, CardData>();

        public EditorCardDataProvider(ref string jsonContents) {
            Parse(ref jsonContents);
        }

        private void Parse(ref string jsonContents) {
            var  cards = Json.Deserialize(jsonContents) as List<object>;
            foreach (var card in  cards) {
                var cardData = card as Dictionary<string, object>;
                var  guid = cardData["Guid"].ToString();
                var type = (int) cardData["Type"];

                if ((string) cardData["Set"] == SilverSet) {
                    var max = type == EditorCardDataProvider.PowerCardType ? MaxPower : MaxNonpower;
                    CardDataDictionary[guid] = new CardData {
                            IsInSilverSet = true,
                            MaxCountInInventory = max
                    };
                }
            }
        }

        public int GetMaxForCard(string cardId) {
            if (CardDataDictionary.ContainsKey(cardId)) {
                return CardDataDictionary[cardId].MaxCountInInventory;
            }
            // Unknown ids, including every non-Silver card, get int.MaxValue, so they have no
            // practical ceiling.
            return MaxGoldCard;
        }

        public bool IsPveAwardable(string cardId) {
            return CardDataDictionary.ContainsKey(cardId) && CardDataDictionary[cardId].IsInSilverSet;
        }
    }
}
