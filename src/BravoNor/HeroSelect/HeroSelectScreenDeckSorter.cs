/*
 * Orders card ids for the hero select deck list. Non-power cards come before power cards. Next,
 * the selected hero's superpower cards come first. Then cards sort by ascending display sun cost,
 * and finally by ascending card id.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;

namespace BravoNor.HeroSelect
{
	public class HeroSelectScreenDeckSorter : IComparer<int>
	{
		public LocalData LocalData;

		public CardDataProvider CardDataProvider;

		public HeroConfig SelectedHeroConfig;

		public int Compare(int cardA, int cardB)
		{
			CardData cardDataA = CardDataProvider.GetCardData(cardA);
			CardData cardDataB = CardDataProvider.GetCardData(cardB);
			if (cardDataA.IsPower != cardDataB.IsPower)
			{
				// At this point exactly one of the two cards is a power card. If B is the power
				// card, A sorts first.
				if (cardDataB.IsPower)
				{
					return -1;
				}
				return 1;
			}
			// When no hero is selected, the superpower step is skipped.
			if (SelectedHeroConfig != null)
			{
				bool isSuperpowerA = SelectedHeroConfig.SuperpowerCardIds.Contains(cardA);
				bool isSuperpowerB = SelectedHeroConfig.SuperpowerCardIds.Contains(cardB);
				if (isSuperpowerA != isSuperpowerB)
				{
					if (isSuperpowerA)
					{
						return -1;
					}
					return 1;
				}
			}
			int displaySunCostA = cardDataA.DisplaySunCost;
			int displaySunCostB = cardDataB.DisplaySunCost;
			if (displaySunCostA != displaySunCostB)
			{
				return displaySunCostA.CompareTo(displaySunCostB);
			}
			return cardA.CompareTo(cardB);
		}
	}
}
