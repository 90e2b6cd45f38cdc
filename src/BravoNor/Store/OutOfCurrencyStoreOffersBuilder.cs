using BravoNor.Common;
using System;
using System.Collections.Generic;
using System.Text;

namespace BravoNor.Store
{
	/// <summary>
	/// Builds the short gem list shown when a purchase lacks gems.
	/// </summary>
	public class OutOfCurrencyStoreOffersBuilder
	{
		public const string GATS_OFFER_COUNT_PROPERTY = "OocOfferCount";

		public const int GATS_OFFER_COUNT_DEFAULT = 2;

		[Inject]
		public GatsClientInterface GatsClient
		{
			private get;
			set;
		}

		/// <summary>
		/// The result holds the largest gem pack first, then the packs that cover the shortfall,
		/// those with the smallest surplus first. The list is capped at the "OocOfferCount" test
		/// value, which defaults to 2. For example, with 30 gems needed and packs of 20, 50 and
		/// 100, it shows 100, then 50.
		/// </summary>
		public StoreOffers GetTrimmedOffers(int gemsNeeded, StoreOffers storeOffers)
		{
			StoreOffers storeOffers2 = new StoreOffers();
			storeOffers2.OffersByPlacement.Add("gems", new List<StoreOffer>());
			SortedDictionary<int, StoreOffer> sortedDictionary = new SortedDictionary<int, StoreOffer>();
			IList<StoreOffer> list = storeOffers.OffersByPlacement["gems"];
			if (list.Count <= 0)
			{
				return storeOffers2;
			}
			StoreOffer storeOffer = list[0];
			// Gem counts come from the digits in each offer's description.
			foreach (StoreOffer item in list)
			{
				if (TryGetIntFromString(item.Description, out int number))
				{
					if (storeOffer != null && TryGetIntFromString(storeOffer.Description, out int number2) && number > number2)
					{
						storeOffer = item;
					}
					int key = number - gemsNeeded;
					if (key >= 0)
					{
						// Two packs with the same surplus have the same key;
						// only the first such pack is kept.
						if (!sortedDictionary.ContainsKey(key))
						{
							sortedDictionary.Add(key, item);
						}
					}
				}
			}
			storeOffers2.OffersByPlacement["gems"].Add(storeOffer);
			int integerProperty = GatsClient.GetIntegerProperty("OocOfferCount", 2);
			// Starts at 1 because the largest pack already fills one slot.
			int num = 1;
			foreach (KeyValuePair<int, StoreOffer> item2 in sortedDictionary)
			{
				if (num >= integerProperty)
				{
					break;
				}
				if (item2.Value == storeOffer)
				{
					continue;
				}
				storeOffers2.OffersByPlacement["gems"].Add(item2.Value);
				num++;
			}
			return storeOffers2;
		}

		/// <summary>
		/// Keeps only digits and '-'. So "1,200 Gems" reads as 1200, while text with no digits, or
		/// a stray hyphen, fails the parse.
		/// </summary>
		private bool TryGetIntFromString(string str, out int number)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (char c in str)
			{
				if ((c >= '0' && c <= '9') || c == '-')
				{
					stringBuilder.Append(c);
				}
			}
			return int.TryParse(stringBuilder.ToString(), out number);
		}
	}
}
