/*
 * Chooses a strategy by the kind of blocking effect the game is waiting on and returns that
 * strategy's play. The four strategy fields are filled with the injected defaults after injection.
 * Each can later be replaced through its own setter.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.AI
{
	/// <summary>
	/// Hands each kind of decision to the strategy set for it. The defaults play the best card it
	/// can afford, choose targets at random and play a superblock card when it can.
	/// </summary>
	public class ManuallyConfiguredAiStrategyDecider : AiStrategyDecider
	{
		/// <summary>
		/// One strategy per decision kind. The main and surprise phases share the highest-cost
		/// strategy until one of them is replaced.
		/// </summary>
		private AiMainPhaseStrategy MainPhaseStrategy;
		private AiMainPhaseStrategy SurprisePhaseStrategy;
		private AiSelectTargetStrategy SelectTargetStrategy;
		private AiSuperblockPhaseStrategy SuperblockPhaseStrategy;

		[Inject]
		public HighestCostAiMainPhaseStrategy DefaultPlayStrategy { private get; set; }

		[Inject]
		public SelectRandomTargetAiSelectTargetStrategy DefaultTargetStrategy { private get; set; }

		[Inject]
		public PlayCardAiSuperblockPhaseStrategy DefaultSuperblockStrategy { private get; set; }

		/// <summary>
		/// Runs after injection, so the defaults exist. A setter called later overrides only its
		/// own field.
		/// </summary>
		[PostConstruct]
		public void SetDefaults()
		{
			MainPhaseStrategy = DefaultPlayStrategy;
			SurprisePhaseStrategy = DefaultPlayStrategy;
			SelectTargetStrategy = DefaultTargetStrategy;
			SuperblockPhaseStrategy = DefaultSuperblockStrategy;
		}

		public void SetDefaultMainPhaseStrategy(AiMainPhaseStrategy strategy)
		{
			MainPhaseStrategy = strategy;
		}

		public void SetDefaultSurprisePhaseStrategy(AiMainPhaseStrategy strategy)
		{
			SurprisePhaseStrategy = strategy;
		}

		public void SetDefaultSelectTargetStrategy(AiSelectTargetStrategy strategy)
		{
			SelectTargetStrategy = strategy;
		}

		public void SetDefaultPlaySuperblockPhaseStrategy(AiSuperblockPhaseStrategy strategy)
		{
			SuperblockPhaseStrategy = strategy;
		}

		public Play DecidePlay(int playerId, GameFacade facade)
		{
			Effect blocking = facade.GetCurrentBlockingEffect();
			// The mulligan is checked before the owner test below, so it applies whatever the
			// effect's PlayerId is. Only a player that can still mulligan gets a play.
			if (blocking is MulliganPhaseBlockingEffect)
			{
				// The opening hand is kept.
				return facade.IsPlayerThatCanMulligan(playerId)
					? new Play { Type = PlayType.EndMulligan, PlayerId = playerId }
					: null;
			}
			// An effect whose PlayerId is INVALID_ID belongs to no player and lets any player act.
			// An effect owned by another player, or no effect at all, gives null.
			if (blocking == null || (blocking.PlayerId != Entity.INVALID_ID && blocking.PlayerId != playerId))
			{
				return null;
			}
			// The first matching type wins, and an effect of any other type gives null.
			if (blocking is MainPhaseBlockingEffect)
			{
				return MainPhaseStrategy.ChoosePlay(playerId, facade);
			}
			if (blocking is SurprisePhaseBlockingEffect)
			{
				return SurprisePhaseStrategy.ChoosePlay(playerId, facade);
			}
			if (blocking is ChooseTargetBlockingEffect)
			{
				return SelectTargetStrategy.ChoosePlay(playerId, facade);
			}
			if (blocking is SuperblockPhaseBlockingEffect)
			{
				return SuperblockPhaseStrategy.ChoosePlay(playerId, facade);
			}
			return null;
		}
	}
}
