/*
 * Maps each rarity to a sort rank, R0 through R4 as 0 to 4 and Event as 5, and throws on any other
 * value. The lowest rarity it reports is R0, which has rank 0.
 */
using System;
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Utilities
{
	public static class RarityUtils
	{
		public static RarityValue GetLowestSortedRarity()
		{
			return RarityValue.R0;
		}

		public static int GetSortingOrder(RarityValue rarity)
		{
			switch (rarity) {
			case RarityValue.R0:
				return 0;
			case RarityValue.R1:
				return 1;
			case RarityValue.R2:
				return 2;
			case RarityValue.R3:
				return 3;
			case RarityValue.R4:
				return 4;
			case RarityValue.Event:
				return 5;
			default:
				throw new Exception("Unknown RarityValue " + rarity);
			}
		}
	}
}
