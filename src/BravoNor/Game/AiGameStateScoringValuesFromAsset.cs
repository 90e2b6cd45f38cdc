/*
 * Serves the AI's scoring values from an AiGameStateScoringValuesAsset, which must be assigned
 * before any call. Table lookups clamp their argument into the list's range. Per-card getters look
 * up the card's GUID in the override list and use an override only when its flag is set; otherwise
 * they return the global value. Mulligan tag scores come from a separate tag list, and every
 * lookup scans its list linearly on each call.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.AI;

namespace BravoNor.Game
{
    public class AiGameStateScoringValuesFromAsset : AiGameStateScoringValues
    {
		public AiGameStateScoringValuesAsset AiGameStateScoringValuesAsset;

		public float GetCardSunValue(int sunCount)
		{
			// Negative counts read entry 0 and counts past the end read the last entry. With 5
			// entries, a sun count of 9 reads index 4 and -2 reads index 0.
			int valueIndex = Math.Min(AiGameStateScoringValuesAsset.CardSunValues.Count-1, Math.Max(0, sunCount));
			return AiGameStateScoringValuesAsset.CardSunValues[valueIndex];
		}

		public float GetFighterAttackValue(int attack)
		{
			// The attack table is clamped the same way as the sun table.
			int valueIndex = Math.Min(AiGameStateScoringValuesAsset.FighterAttackValues.Count-1, Math.Max(0, attack));
			return AiGameStateScoringValuesAsset.FighterAttackValues[valueIndex];
		}

		public float GetFighterHealthValue(int health)
		{
			// The health table is clamped the same way, so a health at or below 0 reads the first
			// entry.
			int valueIndex = Math.Min(AiGameStateScoringValuesAsset.FighterHealthValues.Count-1, Math.Max(0, health));
			return AiGameStateScoringValuesAsset.FighterHealthValues[valueIndex];
		}

		public float GetHeroLifeValue(int lifeLeft)
		{
			// The life table is clamped the same way, so a hero at 0 life or below reads the first
			// entry.
			int valueIndex = Math.Min(AiGameStateScoringValuesAsset.HeroLifeValues.Count-1, Math.Max(0, lifeLeft));
			return AiGameStateScoringValuesAsset.HeroLifeValues[valueIndex];
		}
		
		public float GetOpponentCardInHandValue()
		{
			return AiGameStateScoringValuesAsset.OpponentCardInHandBaseValue;
		}

		/// <summary>
		/// Only the first override entry for the GUID is checked. If that entry exists but its flag
		/// is off, the global base value is returned even when a later entry sets the flag.
		/// </summary>
		public float GetFighterValueAdd(int guid)
		{
			int index = GetOverrideEntryIndexForCardGUID(guid);
			if (index >= 0 && AiGameStateScoringValuesAsset.CardValueOverrides[index].UseFighterOnBoardBaseValueOverride)
			{
				return AiGameStateScoringValuesAsset.CardValueOverrides[index].FighterOnBoardBaseValue;
			}
			
			return AiGameStateScoringValuesAsset.FighterOnBoardBaseValue;
		}
		
		/// <summary>
		/// Follows the same first-match, flag-gated override rule as GetFighterValueAdd.
		/// </summary>
		public float GetFighterValueMult(int guid)
		{
			int index = GetOverrideEntryIndexForCardGUID(guid);
			if (index >= 0 && AiGameStateScoringValuesAsset.CardValueOverrides[index].UseFighterOnBoardMultiplierOverride)
			{
				return AiGameStateScoringValuesAsset.CardValueOverrides[index].FighterOnBoardMultiplier;
			}
			
			return AiGameStateScoringValuesAsset.FighterOnBoardMultiplier;	
		}

		/// <summary>
		/// Follows the same first-match, flag-gated override rule, applied to the card's hand base
		/// value.
		/// </summary>
		public float GetHandValueAdd(int guid)
		{
			int index = GetOverrideEntryIndexForCardGUID(guid);
			if (index >= 0 && AiGameStateScoringValuesAsset.CardValueOverrides[index].UseCardInHandBaseValueOverride)
			{
				return AiGameStateScoringValuesAsset.CardValueOverrides[index].CardInHandBaseValue;
			}
			
			return AiGameStateScoringValuesAsset.CardInHandBaseValue;
		}

		/// <summary>
		/// Follows the same first-match, flag-gated override rule, applied to the card's hand
		/// multiplier.
		/// </summary>
		public float GetHandValueMult(int guid)
		{
			int index = GetOverrideEntryIndexForCardGUID(guid);
			if (index >= 0 && AiGameStateScoringValuesAsset.CardValueOverrides[index].UseCardInHandMultiplierOverride)
			{
				return AiGameStateScoringValuesAsset.CardValueOverrides[index].CardInHandMultiplier;
			}
			
			return AiGameStateScoringValuesAsset.CardInHandMultiplier;
		}

		public float GetGrassLaneMultiplier()
		{
			return AiGameStateScoringValuesAsset.GrassLaneMultiplier;
		}

		public float GetGrassLaneIndexPenalty()
		{
			return AiGameStateScoringValuesAsset.GrassLaneIndexPenalty;
		}

		public float GetHighgroundLaneMultiplier()
		{
			return AiGameStateScoringValuesAsset.HighgroundLaneMultiplier;
		}

		public float GetHighgroundLaneIndexPenalty()
		{
			return AiGameStateScoringValuesAsset.HighgroundLaneIndexPenalty;
		}

		public float GetWaterLaneMultiplier()
		{
			return AiGameStateScoringValuesAsset.WaterLaneMultiplier;
		}

		public float GetWaterLaneIndexPenalty()
		{
			return AiGameStateScoringValuesAsset.WaterLaneIndexPenalty;
		}

		/// <summary>
		/// Only lane position 0 counts as the front. Every fighter behind it gets 1 plus the bonus:
		/// a bonus of 0.25 gives 1.25, while the front fighter gets 1.
		/// </summary>
		public float GetAttackBonusForTeamupPosition(int orderInLane)
		{
			bool frontFighter = orderInLane == 0;
			if (!frontFighter)
				return 1f + AiGameStateScoringValuesAsset.TeamupAttackBonusForBeingBehind;
			else 
				return 1f;
		}

		/// <summary>
		/// This mirrors the attack rule: only the fighter at position 0 gets 1 plus the health
		/// bonus, and all others get 1.
		/// </summary>
		public float GetHealthBonusForTeamupPosition(int orderInLane)
		{
			bool frontFighter = orderInLane == 0;
			if (frontFighter)
				return 1f + AiGameStateScoringValuesAsset.TeamupHealthBonusForBeingInFront;
			else
				return 1f;
		}

		public float GetMulliganThresholdForKeepingHand()
		{
			return AiGameStateScoringValuesAsset.MulliganThresholdForKeepingHand;
		}

		/// <summary>
		/// Call HasMulliganValueForTag first. With no match the index is -1, and the list access
		/// throws.
		/// </summary>
		public float FindMulliganValueForTag(string tag)
		{
			int index = GetTagIndex(tag);
			return AiGameStateScoringValuesAsset.MulliganTagValueOverrides[index].Score;
		}

		public bool HasMulliganValueForTag(string tag)
		{
			int index = GetTagIndex(tag);
			return index != -1;
		}

		/// <summary>
		/// Uses an exact, case-sensitive string match. A null list counts as no match.
		/// </summary>
		private int GetTagIndex(string tag)
		{
			List<AiMulliganScoringTagValueOverrides> tags = AiGameStateScoringValuesAsset.MulliganTagValueOverrides;
			if (tags == null)
			{
				return -1;
			}
			
			for (int i = 0; i < tags.Count; ++i)
			{
				if (tags[i].Tag == tag)
				{
					return i;
				}
			}

			return -1;
		}

		public int GetDummyGravestoneAttackHealthStat()
		{
			return AiGameStateScoringValuesAsset.DummyGravestoneAttackHealthStat;
		}
					 
		/// <summary>
		/// Returns the first entry whose card GUID matches, or -1 when there is none or the list is
		/// null.
		/// </summary>
		private int GetOverrideEntryIndexForCardGUID(int guid)
		{
			List<AiGameStateScoringCardValueOverrides> cardOverrides = AiGameStateScoringValuesAsset.CardValueOverrides;
			if (cardOverrides == null)
			{
				return -1;
			}
			
			for (int i = 0; i < cardOverrides.Count; ++i)
			{
				if (cardOverrides[i].CardEntry.CardGuid == guid)
				{
					return i;
				}
			}

			return -1;
		}
    }
}
