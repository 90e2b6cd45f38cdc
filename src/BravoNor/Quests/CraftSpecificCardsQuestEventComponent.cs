/*
 * Inspector component that turns a chosen card, a buy or sell transaction type and a required
 * count into a CraftSpecificCardQuestEventConfig, using the card's CardGuid as CardId.
 */
using UnityEngine;

namespace BravoNor.Quests
{
	[AddComponentMenu("Quest - Crafting :: Craft Specific Cards")]
	public class CraftSpecificCardsQuestEventComponent : QuestEventDataComponent
	{
		public Game.CardEntry CardEntry;
		public CraftTransactionType TransactionType;
		public int Count = 1;

		public override QuestEventConfig ToQuestEventConfig()
		{
			return new CraftSpecificCardQuestEventConfig
				{
					Count = Count,
					CardId = CardEntry.CardGuid,
					TransactionType = TransactionType
				};
		}
	}
}
