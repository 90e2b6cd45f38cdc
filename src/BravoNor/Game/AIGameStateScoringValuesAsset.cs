/*
 * Stores, as a Unity asset, the numbers the AI uses to score a game state and to decide on a
 * mulligan, plus two serializable helper classes for overrides. AiGameStateScoringValuesFromAsset
 * matches the card overrides by card GUID and the tag overrides by tag string. It falls back to
 * the global fields here whenever no usable override exists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Designer-edited values the AI scores a game state with. The value lists are read by index
    /// (a sun count, an attack, a health or a hero's life left), clamped to their last entry.
    /// </summary>
    public class AiGameStateScoringValuesAsset : ScriptableObject
    {
        /// <summary>
        /// Each table is indexed by a clamped stat value, so it must hold at least one entry before
        /// it is read.
        /// </summary>
        public List<float> CardSunValues = new List<float>();
        public List<float> FighterAttackValues = new List<float>();
        public List<float> FighterHealthValues = new List<float>();
        public List<float> HeroLifeValues = new List<float>();

        /// <summary>
        /// The reader returns these global values for any card without an enabled override.
        /// </summary>
        public float OpponentCardInHandBaseValue;
        public float FighterOnBoardBaseValue;
        public float FighterOnBoardMultiplier;
        public float CardInHandBaseValue;
        public float CardInHandMultiplier;

        /// <summary>
        /// The reader returns these lane factors unchanged, one multiplier and one index penalty
        /// per lane kind.
        /// </summary>
        public float GrassLaneMultiplier;
        public float GrassLaneIndexPenalty;
        public float HighgroundLaneMultiplier;
        public float HighgroundLaneIndexPenalty;
        public float WaterLaneMultiplier;
        public float WaterLaneIndexPenalty;

        /// <summary>
        /// The reader adds these to 1. A fighter behind position 0 in its lane gets 1 plus the
        /// attack bonus, and the fighter at position 0 gets 1 plus the health bonus.
        /// </summary>
        public float TeamupAttackBonusForBeingBehind;
        public float TeamupHealthBonusForBeingInFront;

        public float MulliganThresholdForKeepingHand;
        public int DummyGravestoneAttackHealthStat;

        /// <summary>
        /// Only the first entry for a given card GUID is consulted. An entry whose Use flag is
        /// false for a value falls back to the global field.
        /// </summary>
        public List<AiGameStateScoringCardValueOverrides> CardValueOverrides = new List<AiGameStateScoringCardValueOverrides>();
        public List<AiMulliganScoringTagValueOverrides> MulliganTagValueOverrides = new List<AiMulliganScoringTagValueOverrides>();
    }

    /// <summary>
    /// One card's optional overrides. Each value counts only when the Use flag beside it is set.
    /// </summary>
    [System.Serializable]
	public class AiGameStateScoringCardValueOverrides
	{
		public CardEntry CardEntry;

		public bool UseFighterOnBoardBaseValueOverride;
		public float FighterOnBoardBaseValue;

		public bool UseFighterOnBoardMultiplierOverride;
		public float FighterOnBoardMultiplier;

		public bool UseCardInHandBaseValueOverride;
		public float CardInHandBaseValue;
		
		public bool UseCardInHandMultiplierOverride;
		public float CardInHandMultiplier;
	}

    /// <summary>
    /// Mulligan score for one tag, matched by exact string. If a tag appears twice, the first entry
    /// wins.
    /// </summary>
    [System.Serializable]
	public class AiMulliganScoringTagValueOverrides
	{
		public string Tag;
		public float Score;
	}
}
