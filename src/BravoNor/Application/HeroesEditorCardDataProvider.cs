/*
 * Supplies card limits to validation code by looking cards up by numeric id. Only cards in the
 * "Silver" set are capped and count as PvE-awardable.
 */
using System;
using BravoNor.Core.Utilities;

namespace BravoNor.Application
{
	public class HeroesEditorCardDataProvider : ValidationAndParsing.ICardDataProvider
	{
		public HeroesEditorCardDataProvider()
		{
		}

		#region Injected Properties
		[Inject]
		public CardDataProvider CardDataProvider { private get; set; }
		#endregion  // Injected Properties

		public int GetMaxForCard(string cardId)
		{
			// The string id is parsed with Convert.ToInt32, so a non-numeric id throws
			// FormatException and a null id becomes 0.
			CardData card = CardDataProvider.GetCardData(Convert.ToInt32(cardId));

			if (card.Set != "Silver")
			{
				return int.MaxValue;
			}
			else
			{
				// Silver power cards allow 1 copy and other Silver cards allow 4.
				return card.IsPower ? 1 : 4;
			}
		}

		public bool IsPveAwardable(string cardId)
		{
			CardData card = CardDataProvider.GetCardData(Convert.ToInt32(cardId));
			return (card.Set == "Silver");
		}
	}
}
