namespace BravoNor.Game
{
    /// <summary>
    /// Per-card overrides. Each value is used only when its Use flag is set; otherwise the global
    /// value from the scoring asset applies.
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
    /// A mulligan score given to cards carrying Tag.
    /// </summary>
    [System.Serializable]
	public class AiMulliganScoringTagValueOverrides
	{
		public string Tag;
		public float Score;
	}
}
