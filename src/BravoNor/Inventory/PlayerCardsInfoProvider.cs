/*
 * Gives card info for a set name and whether a card can be purchased.
 */
using BravoNor.Core.Utilities;

namespace BravoNor.Inventory
{
	public interface PlayerCardsInfoProvider
    {
		PlayerCardsSetInfo GetInfoForSet(string setName);
		bool IsPurchasable (CardData cardData);
    }
}
