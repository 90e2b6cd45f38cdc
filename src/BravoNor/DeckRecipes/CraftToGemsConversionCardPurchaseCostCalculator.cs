/*
 * Prices a set of cards, given as card id mapped to count, in crafting currency or in gems.
 * CostToCraft adds up count times each card's CraftingBuy. The gem price divides that total by a
 * ratio that GetCraftToGemsRatio reads from the deck recipe config, under a key from
 * GatsClientInterface with "default" as the fallback, and then rounds up to a multiple of ten.
 * Null or empty input, a non-craftable card, and a missing or non-positive ratio all throw.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Common;

namespace BravoNor.DeckRecipes
{
	public class CraftToGemsConversionCardPurchaseCostCalculator : CardPurchaseCostCalculator
	{
		public const string GATS_CRAFT_TO_GEMS_RATIO_LOOKUP_KEY = "sparksToGemsRatio";
		public const string DEFAULT_CRAFT_TO_GEMS_RATIO_LOOK_VALUE = "default";
		public const string NO_CARDS_TO_COST_MSG = "No cards to cost";

		[Inject]
		public CardDataProvider CardDataProvider {private get;set;}

		[Inject]
		public GatsClientInterface GatsClientInterface {private get;set;}

		[Inject]
		public DeckRecipeConfigProvider DeckRecipeConfigProvider {private get;set;}
		
		public int CostInGems(IDictionary<int, int> cardsToPurchase)
		{
			if(cardsToPurchase == null || cardsToPurchase.Count == 0)
			{
				ThrowNoCardsToCost();
			}
			
			int craftCost = CostToCraft(cardsToPurchase);

			float craftToGemsRatio = GetCraftToGemsRatio();

			// Both operands become float, so the division keeps fractions: a craft cost of 250
			// with a ratio of 4 gives 62.5, which becomes 70 below.
			float costInGems = craftCost / craftToGemsRatio;

			return RoundUpToNearestTen(costInGems);
		}

		public int CostInSparks(IDictionary<int, int> cardsToPurchase)
		{
			if(cardsToPurchase == null || cardsToPurchase.Count == 0)
			{
				ThrowNoCardsToCost();
			}
			
			return CostToCraft(cardsToPurchase);
		}

		static void ThrowNoCardsToCost()
		{
			throw new Exception(NO_CARDS_TO_COST_MSG);
		}

		int CostToCraft(IDictionary<int, int> cardsToPurchase)
		{
			int craftCost = 0;

			foreach(var kvp in cardsToPurchase)
			{
				int purchasingCard = kvp.Key;
				int count = kvp.Value;

				int purchasingCardCost = CardDataProvider.GetCardData(purchasingCard).CraftingBuy; 

				// A CraftingBuy below 1 marks a card that cannot be crafted, so the whole quote
				// fails instead of pricing that card at zero.
				if(purchasingCardCost < 1)
				{
					throw new Exception(string.Format("Attempt to purchase non-craftable card: {0}", purchasingCard));
				}

				craftCost += count * purchasingCardCost;
			}

			return craftCost;
		}

		float GetCraftToGemsRatio()
		{
			// Look up the config
			string key = GetCostCalculationKey();

			float craftToGemsRatio;
			// TryGetValue leaves the ratio at 0 when the key is absent, so the check below rejects
			// a missing entry as well as a zero or negative one. It also keeps the division in
			// CostInGems from dividing by zero.
			DeckRecipeConfigProvider.GetConfig().craftToGems.TryGetValue(key, out craftToGemsRatio);

			if(craftToGemsRatio <= 0.0f)
			{
				throw new Exception(string.Format("No config entry for craftToGems: {0}", key));
			}

			return craftToGemsRatio;
		}

		static int RoundUpToNearestTen(float costInGems)
		{
			// Divides by ten, takes the ceiling and scales back up: 62.5 becomes 6.25, then 7,
			// then 70, while an exact 60 stays 60.
			return (int) Math.Ceiling(costInGems / 10.0) * 10;
		}
		
		public string GetCostCalculationKey()
		{
			return GatsClientInterface.GetStringProperty (GATS_CRAFT_TO_GEMS_RATIO_LOOKUP_KEY, DEFAULT_CRAFT_TO_GEMS_RATIO_LOOK_VALUE);
		}
	}
}
