/*
 * Plain data object for a finished match, holding outcome, faction, PvE or PvP mode, progression
 * node, event and daily battle identifiers, and reward presentations. It has no behavior of its
 * own.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.PVE;
using BravoNor.Progression;

namespace BravoNor.GameOver
{
	public class GameOverCoordinationRequest
	{
		public bool WonGame;
		public bool LocalPlayerConcededGame;
		public FactionType PlayedAs;
		public string LocalPlayerHeroId;
		public bool WasPveGame;
		public PveMode PveMode;
		public PvpMode PvpMode;
		public bool FirstWinForNode;
		public bool ServerInteractionsComplete;

		public ProgressionNode ProgressionNode;
		
		public NodeConfig NodeConfig;
		
		public int ActiveEventId;
		public string DailyBattleCycleId;
		public int DailyBattleDayIndex;

		public RewardPresentations RewardPresentations;
	}
}
