/*
 * When a game is won, records PvE progress only. A win in Progression or FTUE mode updates the
 * progression tracker and saves it. A win in DailyBattle mode marks the battle complete, unless
 * the battle is being replayed.
 */
using BravoNor.Application;
using BravoNor.DailyBattle;
using BravoNor.Multiplayer.Networking;
using BravoNor.Progression;
using BravoNor.PVE;
using strange.extensions.command.impl;

namespace BravoNor.Game
{
	public class RecordGameWonCommand : HeroesCommand
	{
		[Inject]
		public MatchType MatchType { private get; set; }

		[Inject]
		public PvEProgressTracker PvEProgressTracker { private get; set; }
		
		[Inject]
		public GameConfig GameConfig { private get; set; }

		[Inject]
		public DailyBattleSnapshotModel DailyBattleSnapshotModel { private get; set; }

		[Inject]
		public DailyBattleProgressUtility DailyBattleProgressUtility { private get; set; }

		public override void Execute()
		{
			// A PvP win records nothing in this command.
			if (!MatchType.IsPvp())
			{
				RecordPveProgress();
			}
		}

		private void RecordPveProgress()
		{
			// Progression and FTUE both record against GameConfig's progression node. These two
			// checks are separate ifs, but a single mode can satisfy only one of them.
			if (MatchType.GetPveMode() == PveMode.Progression || MatchType.GetPveMode() == PveMode.FTUE)
			{
				RecordProgressionWin();
			}
			if (MatchType.GetPveMode() == PveMode.DailyBattle)
			{
				RecordDailyBattleWin();
			}
		}

		private void RecordProgressionWin()
		{
			PvEProgressTracker.RecordWin(GameConfig.ProgressionNode.ProgressionId, GameConfig.ProgressionNode.NodeIndex);
			PvEProgressTracker.Save();
		}

		private void RecordDailyBattleWin()
		{
			// A replayed daily battle leaves its completion state unchanged.
			if (DailyBattleSnapshotModel.ReplayingBattle)
			{
				return;
			}
			DailyBattleProgressUtility.SetBattleComplete(DailyBattleSnapshotModel.CycleId, DailyBattleSnapshotModel.BattleIndex, true);
		}
	}
}
