using System;

namespace BravoNor.Core.Services
{
	/// <summary>
	/// The difficulty for players rated within an inclusive Elo range; AiEloBonus is added to the
	/// computer opponent's rating.
	/// </summary>
	[Serializable]
	public class DynamicDifficultyConfig
	{
		public int MinEloRange;
		public int MaxEloRange;
		public int AiEloBonus;
		public int PlantReplacementGuid;
		public int ZombieReplacementGuid;
	}
}
