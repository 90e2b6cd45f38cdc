/*
 * Amount, card guid and transaction type for one crafting transaction.
 */
using BravoNor.Quests;

namespace BravoNor.Inventory
{
	public struct CraftingData
	{
		public int Amount;
		public int CardGuid;
		public CraftTransactionType TransactionType;
	}
}
