/*
 * Looks up the time allowed for the current visual phase from the turn timer config. A sub-turn
 * takes precedence over the main phase. Superblock and target sub-turns use their own entries, the
 * four named main phases use theirs, and any other phase gets a default PhaseTime. The chosen
 * PhaseTime then gives the time for either the local or the opposing player.
 */
using BravoNor.Core.Data;

namespace BravoNor.Game
{
	public class TurnTimeProvider
	{
		[Inject]
		public TurnTimerConfigService TimerConfigService { private get; set; }

		[Inject]
		public VisualTurnPhaseModel PhaseModel { private get; set; }

		public virtual long GetTurnTime(TurnTimerParameters timerParameters)
		{
			PhaseTime phaseTime = GetPhaseTime();
			return phaseTime.GetTime(timerParameters.IsForLocalPlayer);
		}

		private PhaseTime GetPhaseTime()
		{
			TurnTimerConfig timerConfig = TimerConfigService.GetConfig();

			// The sub-turn check comes first, so during a superblock or target sub-turn the main
			// phase's time is ignored.
			if (PhaseModel.IsInSubTurn())
			{
				return GetInterruptPhaseTime(timerConfig);
			}
			else
			{
				return GetMainPhaseTime(timerConfig);
			}
		}

		private PhaseTime GetInterruptPhaseTime(TurnTimerConfig timerConfig)
		{
			SubTurn subTurn = PhaseModel.GetCurrentSubTurn();
			switch (subTurn)
			{
				case SubTurn.LocalSuperblockPhase:
				case SubTurn.OpponentSuperblockPhase:
					return timerConfig.SuperblockTime;
				case SubTurn.LocalTargetPhase:
				case SubTurn.OpponentTargetPhase:
					return timerConfig.SelectTargetTime;
				// Unlisted sub-turns fall back to a new PhaseTime rather than to the main phase's
				// time.
				default:
					return new PhaseTime();
			}
		}

		private PhaseTime GetMainPhaseTime(TurnTimerConfig timerConfig)
		{
			Turn turn = PhaseModel.GetCurrentTurnPhase();
			switch (turn)
			{
				case Turn.PlantMainPhase:
					return timerConfig.PlantMainPhaseTime;
				case Turn.ZombieMainPhase:
					return timerConfig.ZombieMainPhaseTime;
				case Turn.ZombieSurprisePhase:
					return timerConfig.ZombieSurprisePhaseTime;
				case Turn.MulliganPhase:
					return timerConfig.MulliganPhaseTime;
				default:
					return new PhaseTime();
			}
		}
	}
}
