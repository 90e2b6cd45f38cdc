/*
 * Narrows the generic out-of-game quest check to craft-specific-card quest events, using the
 * injected CraftingData for both the match test and the progress amount.
 */
using BravoNor.Quests;
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
	public class CheckCraftSpecificCardQuestsCommand : CheckOutOfGameQuestCommand<CraftSpecificCardQuestEventConfig>
	{
		[Inject]
		public CraftingData Data { private get; set; }
		
		/// <summary>
		/// A craft of several copies advances matching quests by that many steps rather than by
		/// one.
		/// </summary>
		protected override int GetQuestIncrement()
		{
			return Data.Amount;
		}

		/// <summary>
		/// The cast always succeeds, because the base command calls this only for events that
		/// already matched the generic type.
		/// </summary>
		protected override bool AdditionalClauses(QuestEventConfig questEvent)
		{
			CraftSpecificCardQuestEventConfig craftSpecificCardQuestEvent = (CraftSpecificCardQuestEventConfig)questEvent;
			// A configured CardId of -1 matches any card; otherwise the crafted card must equal
			// it. In every case the transaction type must match.
			return Data.TransactionType == craftSpecificCardQuestEvent.TransactionType && (craftSpecificCardQuestEvent.CardId == -1 || Data.CardGuid == craftSpecificCardQuestEvent.CardId);
		}
	}
}
