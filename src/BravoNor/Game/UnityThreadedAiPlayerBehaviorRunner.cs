/*
 * Computer play runs in two steps. StartPlay clears the previous run and, under tight-loop
 * execution, asks the strategy decider for a play against the current game facade at once.
 * Otherwise the first UpdatePlay makes that decision and returns false. The next UpdatePlay hands
 * the play to the service for its type and returns true. Service failures are only logged.
 */
using BravoNor.Core.AI;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
	/// <summary>
	/// Runs one computer play: StartPlay asks the strategy decider for the play, and UpdatePlay
	/// sends it through the service for its type, returning true once the play is done. With
	/// Coroutine execution the decision waits for the first UpdatePlay, one frame later.
	/// </summary>
	public class UnityThreadedAiPlayerBehaviorRunner : PlayerBehaviorRunner
	{
		[Inject] public AiStrategyDecider StrategyDecider { private get; set; }
		[Inject] public GameFacadeDecider GameFacadeDecider { private get; set; }
		[Inject] public AiActionExecutionMethodDecider ExecutionMethodDecider { private get; set; }
		[Inject] public ChannelLogger Logger { private get; set; }

		[Inject] public StartGameService StartGameService { private get; set; }
		[Inject] public PlayCardService PlayCardService { private get; set; }
		[Inject] public EndTurnService EndTurnService { private get; set; }
		[Inject] public MulliganService MulliganService { private get; set; }
		[Inject] public EndMulliganService EndMulliganService { private get; set; }
		[Inject] public SelectTargetService SelectTargetService { private get; set; }
		[Inject] public PlaySuperblockCardService PlaySuperblockCardService { private get; set; }
		[Inject] public EndSuperblockService EndSuperblockService { private get; set; }
		[Inject] public ForceEndTurnService ForceEndTurnService { private get; set; }
		[Inject] public SelectRandomTargetService SelectRandomTargetService { private get; set; }

		/// <summary>
		/// PlayerId, PendingPlay and Decided are shared between StartPlay and UpdatePlay. Decided
		/// is kept apart from PendingPlay because the decider may return null; in that case
		/// UpdatePlay returns true and sends nothing.
		/// </summary>
		private int PlayerId = Entity.INVALID_ID;
		private Play PendingPlay;
		private bool Decided;

		public void StartPlay(int playerId)
		{
			PlayerId = playerId;
			// Reset here so that a play left from an earlier run is not sent for the new one.
			PendingPlay = null;
			Decided = false;
			if (ExecutionMethodDecider.Decide() == ActionExecutionMethod.TightLoop)
			{
				Decide();
			}
		}

		public bool UpdatePlay()
		{
			// Returning false after deciding makes the caller call again, so a play decided here
			// is sent on the following call.
			if (!Decided)
			{
				Decide();
				return false;
			}
			if (PendingPlay != null)
			{
				Play play = PendingPlay;
				// Cleared before Send, so a repeated call returns true without sending the same
				// play a second time.
				PendingPlay = null;
				Send(play);
			}
			return true;
		}

		private void Decide()
		{
			PendingPlay = StrategyDecider.DecidePlay(PlayerId, GameFacadeDecider.GetGameFacade());
			Decided = true;
		}

		private void Send(Play play)
		{
			Service service = GetService(play.Type);
			if (service == null)
			{
				Logger.LogWarning("GAME", "No service for the computer player's play " + play);
				return;
			}
			// No success handler is given. The subscription is made before Process so that a
			// failure reported during Process is still logged.
			new ServiceSubscription().Subscribe(service, null, failure =>
				Logger.LogWarning("GAME", string.Format("Computer play {0} failed because {1}", play, failure)));
			service.Process(play);
		}

		private Service GetService(PlayType type)
		{
			switch (type)
			{
				case PlayType.StartGame: return StartGameService;
				case PlayType.PlayCard: return PlayCardService;
				// Ending either the main phase or the surprise phase goes through the same end
				// turn service.
				case PlayType.EndMainPhase:
				case PlayType.EndSurprisePhase: return EndTurnService;
				case PlayType.Mulligan: return MulliganService;
				case PlayType.EndMulligan: return EndMulliganService;
				case PlayType.SelectTarget: return SelectTargetService;
				case PlayType.SelectRandomTarget: return SelectRandomTargetService;
				case PlayType.PlaySuperBlock: return PlaySuperblockCardService;
				case PlayType.KeepSuperBlock: return EndSuperblockService;
				case PlayType.ForceEndTurn: return ForceEndTurnService;
				// Any other play type gets no service; Send logs a warning and drops the play.
				default: return null;
			}
		}
	}
}
