/*
 * Picks the frame and background sprites for a card from sprite slots stored on a ScriptableObject
 * asset. GetFrameFrontSprite splits on faction first. Powers then take a signature or
 * non-signature frame for that faction. Fighters and tricks share one rarity lookup for both
 * factions. Rarities outside the listed cases fall back to the R1 sprite.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

using UnityEngine;

namespace BravoNor.Game
{
	public class CardFrameViewFrameSprites : ScriptableObject
	{
		public Sprite FighterFrameSpriteR0;
		public Sprite FighterFrameSpriteR1;
		public Sprite FighterFrameSpriteR2;
		public Sprite FighterFrameSpriteR3;
		public Sprite FighterFrameSpriteR4;
		public Sprite FighterFrameSpriteREvent;

		public Sprite TrickFrameSpriteR0;
		public Sprite TrickFrameSpriteR1;
		public Sprite TrickFrameSpriteR2;
		public Sprite TrickFrameSpriteR3;
		public Sprite TrickFrameSpriteR4;
		public Sprite TrickFrameSpriteREvent;

		public Sprite PlantSignaturePowerFrameSprite;
		public Sprite PlantNonSignaturePowerFrameSprite;
		public Sprite ZombieSignaturePowerFrameSprite;
		public Sprite ZombieNonSignaturePowerFrameSprite;

		public Sprite FighterBackgroundSprite;

		public Sprite TrickBackgroundSprite;

		/// <summary>
		/// Any faction other than Plants takes the zombie path. For example, a Zombies card with
		/// Rarity R2, IsFighter true and IsPower false goes through GetFrameForZombie and
		/// GetCommonFactionFrame to GetFighterFrame, which returns FighterFrameSpriteR2.
		/// </summary>
		public Sprite GetFrameFrontSprite(CardFrameSpriteData data)
		{
			if (data.Faction == FactionType.Plants)
			{
				return GetFrameForPlant(data.Rarity, data.IsFighter, data.IsPower);
			}

			return GetFrameForZombie(data.Rarity, data.IsFighter, data.IsPower);
		}

		public Sprite GetFrameBackgroundSprite(bool isFighter)
		{
			return isFighter ? FighterBackgroundSprite : TrickBackgroundSprite;
		}

		private Sprite GetFrameForPlant(RarityValue rarity, bool isFighter, bool isPower)
		{
			// IsPower is tested before IsFighter, so a card flagged as both gets a power frame.
			if (isPower)
			{
				// Only R4 selects the signature power frame; every other rarity, Event included,
				// gets the non-signature one.
				switch (rarity)
				{
					case RarityValue.R4:
						return PlantSignaturePowerFrameSprite;

					default:
						return PlantNonSignaturePowerFrameSprite;
				}
			}

			// Plants and zombies reach this same lookup, so fighter and trick frames do not vary
			// by faction.
			return GetCommonFactionFrame(rarity, isFighter);
		}

		private Sprite GetFrameForZombie(RarityValue rarity, bool isFighter, bool isPower)
		{
			if (isPower)
			{
				switch (rarity)
				{
					case RarityValue.R4:
						return ZombieSignaturePowerFrameSprite;

					default:
						return ZombieNonSignaturePowerFrameSprite;
				}
			}

			return GetCommonFactionFrame(rarity, isFighter);
		}

		private Sprite GetCommonFactionFrame(RarityValue rarity, bool isFighter)
		{
			return isFighter ? GetFighterFrame(rarity) : GetTrickFrame(rarity);
		}

		private Sprite GetTrickFrame(RarityValue rarity)
		{
			switch (rarity)
			{
				case RarityValue.R1:
					return TrickFrameSpriteR1;

				case RarityValue.R2:
					return TrickFrameSpriteR2;

				case RarityValue.R3:
					return TrickFrameSpriteR3;

				case RarityValue.R4:
					return TrickFrameSpriteR4;

				case RarityValue.R0:
					return TrickFrameSpriteR0;

				case RarityValue.Event:
					return TrickFrameSpriteREvent;

				// Any rarity value not listed above uses the R1 trick frame.
				default:
					return TrickFrameSpriteR1;
			}
		}

		private Sprite GetFighterFrame(RarityValue rarity)
		{
			switch (rarity)
			{
				case RarityValue.R1:
					return FighterFrameSpriteR1;

				case RarityValue.R2:
					return FighterFrameSpriteR2;

				case RarityValue.R3:
					return FighterFrameSpriteR3;

				case RarityValue.R4:
					return FighterFrameSpriteR4;

				case RarityValue.R0:
					return FighterFrameSpriteR0;

				case RarityValue.Event:
					return FighterFrameSpriteREvent;

				// Any rarity value not listed above uses the R1 fighter frame.
				default:
					return FighterFrameSpriteR1;
			}
		}
	}
}
