/*
 * Decides whether a card matches collection search text. Matches splits the text on spaces and
 * commas and requires every piece to match. TermMatches tests each piece: an empty piece passes,
 * and a digits-only piece is compared with health, attack and sun cost. Any other piece is looked
 * for, ignoring case, in the translated name, description, type, subtypes, color and set name,
 * stopping at the first hit.
 */
using BravoNor.Common;
using System.Globalization;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Utilities;

namespace BravoNor.CollectionScreen
{
	public class CardTextSearch
	{
		/// <summary>
		/// Split a search term by spaces or commas.
		/// </summary>
		static readonly char[] Separators = {' ', ','};

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject]
		public InlineTextTagConverter InlineTextTagConverter { private get; set; }

		/// <summary>
		/// searchText must not be null, as Split is called on it directly; an empty string yields
		/// one empty piece, so every card matches.
		/// </summary>
		public bool Matches(CardData cardData, string searchText)
		{
			// Perform an AND search by default, using the search terms
			// split by commas or spaces.  TermMatches() can
			// include additional logic so some sub-terms match with
			// different combinations of others.
			foreach (string search in SplitSearchTerm(searchText))
			{
				if (!TermMatches(cardData, search))
				{
					return false;
				}
			}
			return true;
		}

		string[] SplitSearchTerm(string searchTerm)
		{
			// Split keeps empty entries, so "3, 4" gives "3", "" and "4"; the empty piece always
			// passes in TermMatches.
			return searchTerm.Split(Separators);
		}

		bool TermMatches(CardData cardData, string searchTerm)
		{
			if (string.IsNullOrEmpty(searchTerm))
			{
				return true;
			}

			// Is the search term a number?  Note most other
			// sub-terms can't be parsed: that just means we'll
			// attempt a name or description sub-string below.
			int searchNumericValue;
			// NumberStyles.None accepts digits only, so "-1", " 3" or "1.5" are treated as text. A
			// numeric piece never falls through to text matching: "3" matches a card whose health,
			// attack or sun cost is 3 and fails otherwise.
			if (int.TryParse(
				searchTerm,
				NumberStyles.None,
				CultureInfo.InvariantCulture,
				out searchNumericValue))
			{
				if (cardData.DisplayHealth == searchNumericValue)
				{
					return true;
				}
				if (cardData.DisplayAttack == searchNumericValue)
				{
					return true;
				}
				if (cardData.DisplaySunCost == searchNumericValue)
				{
					return true;
				}
				return false;
			}

			// Do other fields contain the sub-string?
			if (TermMatchesName(cardData, searchTerm))
			{
				return true;
			}
			if (TermMatchesDescription(cardData, searchTerm))
			{
				return true;
			}
			if (TermMatchesType(cardData, searchTerm))
			{
				return true;
			}
			if (TermMatchesSubType(cardData, searchTerm))
			{
				return true;
			}
			if (TermMatchesColor(cardData, searchTerm))
			{
				return true;
			}
			if (TermMatchesSetRarity(cardData, searchTerm))
			{
				return true;
			}
			return false;
		}

		bool TermMatchesName(CardData cardData, string searchTerm)
		{
			var name = LocalizationMapper.TranslateString(CardTextConstants.GetName(cardData.PrefabName));
			return name.IndexOf(searchTerm, System.StringComparison.CurrentCultureIgnoreCase) >= 0;
		}

		bool TermMatchesDescription(CardData cardData, string searchTerm)
		{
			var locKey = CardTextConstants.GetLongDescription(cardData.PrefabName);
			var translatedString = LocalizationMapper.TranslateString(locKey);
			// Inline tags in the translated description are converted before searching, so a term
			// is compared with the converted text.
			var description = InlineTextTagConverter.Convert(translatedString);
			return description.IndexOf(searchTerm, System.StringComparison.CurrentCultureIgnoreCase) >= 0;
		}

		bool TermMatchesType(CardData cardData, string searchTerm)
		{
			var locKey = CardTextConstants.GetTypeLocKey(cardData);
			var type = LocalizationMapper.TranslateString(locKey);
			return type.IndexOf(searchTerm, System.StringComparison.CurrentCultureIgnoreCase) >= 0;
		}

		bool TermMatchesColor(CardData cardData, string searchTerm)
		{
			var locKey = CardColorUtils.GetLocString(cardData.Color);
			var color = LocalizationMapper.TranslateString(locKey);
			return color.IndexOf(searchTerm, System.StringComparison.CurrentCultureIgnoreCase) >= 0;
		}

		bool TermMatchesSubType(CardData cardData, string searchTerm)
		{
			for (int i = 0; i < cardData.SubTypes.Count; i++)
			{
				var subtype = LocalizationMapper.TranslateString(CardTextConstants.GetSubtypeString(cardData.SubTypes[i]));
				if (subtype.IndexOf(searchTerm, System.StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					return true;
				}
			}
			return false;
		}

		bool TermMatchesSetRarity(CardData cardData, string searchTerm)
		{
			// Cards with no set and rarity key never match on set name.
			if (string.IsNullOrEmpty(cardData.SetAndRarityKey))
			{
				return false;
			}

			// e.g. "Basic Set"
			var setName = LocalizationMapper.TranslateString(cardData.SetAndRarityKey);
			return setName.IndexOf(searchTerm, System.StringComparison.CurrentCultureIgnoreCase) >= 0;
		}
	}
}
