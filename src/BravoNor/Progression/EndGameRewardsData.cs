/*
 * Reward amounts for one end-game reward entry. The PvP parser reads only gemsAwarded.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.Progression
{
	public class EndGameRewardsData
	{
		public int gemsAwarded;
		public int silverAwarded;
		public List<UnopenedBoosterPack> packsAwarded;
	}
}
