/*
 * Chooses the gem packs to offer a player who lacks gems. Each pack's gem count is read from the
 * digits in its Description. The largest pack always comes first, followed by packs with the
 * smallest non-negative surplus over the amount needed. The total is capped by the GATS integer
 * property "OocOfferCount", which defaults to 2.
 */
using BravoNor.Common;
using System;
using System.Collections.Generic;
using System.Text;

namespace BravoNor.Store
{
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
		/// The input must contain a "gems" placement or the indexer throws. For example, with 120
		/// needed and packs of 100, 500 and 150: the largest is 500; the surplus map holds {30:
		/// 150, 380: 500}, since 100 falls short; the cap of 2 gives [500, 150].
		/// </summary>
		public StoreOffers GetTrimmedOffers(int gemsNeeded, StoreOffers storeOffers)
		{
			StoreOffers trimmedOffers = new StoreOffers();
			trimmedOffers.OffersByPlacement.Add("gems", new List<StoreOffer>());
			SortedDictionary<int, StoreOffer> offersBySurplus = new SortedDictionary<int, StoreOffer>();
			IList<StoreOffer> list = storeOffers.OffersByPlacement["gems"];
			if (list.Count <= 0)
			{
				return trimmedOffers;
			}
			// If the first pack's Description holds no number, the comparison below can never
			// replace it, so it stays as the largest.
			StoreOffer largestOffer = list[0];
			foreach (StoreOffer item in list)
			{
				if (TryGetIntFromString(item.Description, out int gems))
				{
					if (largestOffer != null && TryGetIntFromString(largestOffer.Description, out int largestGems) && gems > largestGems)
					{
						largestOffer = item;
					}
					int surplus = gems - gemsNeeded;
					if (surplus >= 0)
					{
						// Two packs with the same surplus have the same key;
						// only the first such pack is kept.
						if (!offersBySurplus.ContainsKey(surplus))
						{
							offersBySurplus.Add(surplus, item);
						}
					}
				}
			}
			trimmedOffers.OffersByPlacement["gems"].Add(largestOffer);
			// The cap includes the largest pack, so a value of 1 or less shows only that pack.
			int maxOfferCount = GatsClient.GetIntegerProperty(GATS_OFFER_COUNT_PROPERTY, GATS_OFFER_COUNT_DEFAULT);
			int offerCount = 1;
			foreach (KeyValuePair<int, StoreOffer> offerBySurplus in offersBySurplus)
			{
				if (offerCount >= maxOfferCount)
				{
					break;
				}
				if (offerBySurplus.Value == largestOffer)
				{
					continue;
				}
				trimmedOffers.OffersByPlacement["gems"].Add(offerBySurplus.Value);
				offerCount++;
			}
			return trimmedOffers;
		}

		/// <summary>
		/// Keeps every digit and '-' wherever they occur, so "1,200 Gems" parses as 1200, but "5 -
		/// 10" becomes "5-10" and fails. A null string throws.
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
