/*
 * Works out which acquisition methods apply to the cards of a recipe that the local player does
 * not yet own. The recipe's cards and counts are compared with the local inventory's cards. Each
 * card still missing with a positive count adds Silver or Booster, and also Craft when it is
 * craftable, to a set, so each method appears once. Buy is added only when every missing card is
 * craftable, and a fully owned recipe returns an empty list.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Inventory;

namespace BravoNor.DeckRecipes
{
	// The app looks at the local player's inventory to decide
	// what acquisition methods are applicable to a powerup
	public class DeckRecipeAcquisitionMethodCalculator
	{
		[Inject]
		public CardDataProvider CardDataProvider {private get;set;}

		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder {private get;set;}

		public List<DeckRecipeAcquisitionMethod> CalculateAcquisitionMethods(DeckRecipeDefinition recipe)
		{
			return CalculateAcquisitionMethods(DeckRecipeDataUtils.ConvertToCardsAndCounts(recipe));
		}

		public List<DeckRecipeAcquisitionMethod> CalculateAcquisitionMethods(Dictionary<int, int> recipeCardsAndCounts)
		{
			HashSet<DeckRecipeAcquisitionMethod> acquisitionMethods = new HashSet<DeckRecipeAcquisitionMethod>();
			DeckRecipeOwnershipData ownershipData = DeckRecipeOwnershipCalculator.CalculateRecipeOwnership(
																PlayerInventoryHolder.GetLocalPlayerInventory().Cards, recipeCardsAndCounts);
			if(ownershipData.TotalUnownedCardCount <= 0)
			{
				return new List<DeckRecipeAcquisitionMethod>();
			}

			// Starts true and is ANDed with each missing card's craftability, so one non-craftable
			// card rules out Buy.
			bool mixedMethodsMeansBuy = true;
			foreach(var unownedCard in ownershipData.UnownedCards)
			{
				int cardId = unownedCard.Key;
				int cardCount = unownedCard.Value;

				if(cardCount <= 0)
				{
					continue;
				}

				var cardData = CardDataProvider.GetCardData(cardId);

				AddAcquisitionMethodsForCard(acquisitionMethods, cardData);
				mixedMethodsMeansBuy &= IsCraftable(cardData);
			}

			if(mixedMethodsMeansBuy)
			{
				acquisitionMethods.Add(DeckRecipeAcquisitionMethod.Buy);
			}
			return new List<DeckRecipeAcquisitionMethod>(acquisitionMethods);
		}

		void AddAcquisitionMethodsForCard(HashSet<DeckRecipeAcquisitionMethod> acquisitionMethods, CardData card)
		{
			// Cards in the "Silver" set get the Silver method instead of Booster, and other cards
			// get Booster unless they are Common.
			if(card.Set == "Silver")
			{
				acquisitionMethods.Add(DeckRecipeAcquisitionMethod.Silver);
			}
			else if(card.Rarity != DefinitionConstants.Rarity.Common)
			{
				acquisitionMethods.Add(DeckRecipeAcquisitionMethod.Booster);
			}

			if(IsCraftable(card))
			{
				acquisitionMethods.Add(DeckRecipeAcquisitionMethod.Craft);
			}
		}

		bool IsCraftable(CardData cardData)
		{
			return cardData.CraftingBuy > 0;
		}
	}
}
