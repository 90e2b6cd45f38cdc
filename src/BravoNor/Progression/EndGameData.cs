/*
 * Deserialization target for an end-of-game response. The reward fields may be absent, which
 * leaves them null.
 */
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;

namespace BravoNor.Progression
{
	public class EndGameData
	{
		public PvpData pvpData;

		public EndGameRewardsData rankUpReward;

		public EndGameRewardsData tierUpReward;
	}
}
