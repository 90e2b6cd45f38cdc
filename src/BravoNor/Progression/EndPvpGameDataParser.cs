/*
 * Deserializes an end-of-PvP-game JSON response. It exposes the PvP data and gem-only rank-up and
 * tier-up rewards. Populate must run before the properties are read, and each call overwrites all
 * three.
 */
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.GameOver;
using UnityEngine.Assertions;

namespace BravoNor.Progression
{
	public class EndPvpGameDataParser
	{
		private readonly JsonClassDeserializationWrapper Deserializer;

		public EndPvpGameDataParser(JsonClassDeserializationWrapper deserializer)
		{
			this.Deserializer = deserializer;
		}

		public Rewards RankUpRewards { get; private set; }
		public Rewards TierUpRewards { get; private set; }
		public PvpData PvpData { get; private set; }

		public void Populate(string winGameResponse)
		{
			var response = (EndGameData)Deserializer.Deserialize(typeof(EndGameData), winGameResponse);
			PvpData = response.pvpData;

			// forget everything from before
			RankUpRewards = null;
			// A missing reward block leaves the property null rather than a Rewards with zero
			// gems. Silver and packs are not carried over.
			if(response.rankUpReward != null)
			{
				RankUpRewards = new Rewards
				{
					Gems = response.rankUpReward.gemsAwarded,
				};
			}
			TierUpRewards = null;
			if (response.tierUpReward != null)
			{
				TierUpRewards = new Rewards
				{
					Gems = response.tierUpReward.gemsAwarded
				};
			}
		}
	}
}
