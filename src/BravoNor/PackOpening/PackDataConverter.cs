/*
 * Turns unopened booster packs into display entries for the pack-opening screen, one entry per
 * pack. Each entry holds the pack's art asset and a reward display for every card, hero or
 * currency item in the pack. Cards take their rarity from card data, while heroes and currencies
 * get a fixed rarity.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;

namespace BravoNor.PackOpening
{
	public class PackDataConverter
	{
		[Inject]
		public CardDataProvider CardDataProvider { private get; set; }

		[Inject]
		public PackDataModel PackDataModel { private get; set; }

		public virtual List<PackOpeningScreenConfig.PackAndRewards> ConvertUnopenedBoosterPacks(IList<UnopenedBoosterPack> packs)
		{
			List<PackOpeningScreenConfig.PackAndRewards> unopenedPacks = new List<PackOpeningScreenConfig.PackAndRewards>();
			// Input order is kept, so entry ii describes packs[ii], and an empty list gives an
			// empty result.
			for (int ii = 0; ii < packs.Count; ++ii)
			{
				UnopenedBoosterPack pack = packs[ii];
				PackOpeningScreenConfig.PackAndRewards packAndRewards = CreatePackAndRewardsFromPackContents(pack);
				unopenedPacks.Add(packAndRewards);
			}
			return unopenedPacks;
		}

		private PackOpeningScreenConfig.PackAndRewards CreatePackAndRewardsFromPackContents(UnopenedBoosterPack pack)
		{
			PackOpeningScreenConfig.PackAndRewards packAndRewards = new PackOpeningScreenConfig.PackAndRewards
			{
				PackArtAsset = PackDataModel.GetArtAsset(pack.PackTypeId)
			};

			// Contents of any type other than card, hero or currency match no case and add no
			// reward, so a pack can show fewer rewards than it holds.
			foreach (BoosterPackContents contents in pack.Contents)
			{
				switch(contents.Type)
				{
					case InventoryType.CARD:
						packAndRewards.Rewards.Add(BuildPackRewardDisplayForCard(contents));
						break;
					case InventoryType.HERO:
						packAndRewards.Rewards.Add(BuildPackRewardDisplayForHero(contents));
						break;
					case InventoryType.CURRENCY:
						packAndRewards.Rewards.Add(BuildPackRewardDisplayForCurrency(contents));
						break;
				}
			}

			return packAndRewards;
		}

		private PackOpeningScreenConfig.PackRewardDisplay BuildPackRewardDisplayForCard(BoosterPackContents contents)
		{
			// The Id must be numeric text, because int.Parse throws on anything else and the
			// exception leaves ConvertUnopenedBoosterPacks with no result.
			CardData data = CardDataProvider.GetCardData(int.Parse(contents.Id));
			// The card data's rarity is cast straight to the display enum, so both rely on the
			// same numbering.
			Engine.Components.RarityValue rarity = (Engine.Components.RarityValue)data.Rarity;

			return new PackOpeningScreenConfig.PackRewardDisplay
			{
				AssetId = contents.Id,
				Type = InventoryType.CARD,
				Banner = PackOpeningScreenConfig.PackRewardDisplay.BannerType.None,
				Rarity = rarity
			};
		}

		private PackOpeningScreenConfig.PackRewardDisplay BuildPackRewardDisplayForHero(BoosterPackContents contents)
		{
			return new PackOpeningScreenConfig.PackRewardDisplay
			{
				AssetId = contents.Id,
				Type = InventoryType.HERO,
				Banner = PackOpeningScreenConfig.PackRewardDisplay.BannerType.None,
				Rarity = Engine.Components.RarityValue.R4
			};
		}

		/// <summary>
		/// Only currency rewards set Quantity; card and hero displays leave it at its default.
		/// </summary>
		private PackOpeningScreenConfig.PackRewardDisplay BuildPackRewardDisplayForCurrency(BoosterPackContents contents)
		{
			// a currency reward doesn't have a rarity (shouldn't have)
			return new PackOpeningScreenConfig.PackRewardDisplay
			{
				AssetId = contents.Id,
				Type = InventoryType.CURRENCY,
				Banner = PackOpeningScreenConfig.PackRewardDisplay.BannerType.None,
				Rarity = Engine.Components.RarityValue.R4,
				Quantity = contents.Quantity
			};
		}
	}
}
