/*
 * Decides, when the command executes, whether the local player's zombie surprise phase waits for
 * input or closes at once. ShouldSkip returns true only when the pace config's auto-skip flag is
 * on, the local player is not the plants side, the local player AI strategy is Disabled, and
 * GameStateUtils finds no playable card for the local player. In every other case the command
 * dispatches ZombieSurprisePhaseWantsInputSignal.
 */
using strange.extensions.command.impl;
using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
	public class StartOrSkipZombieSurprisePhaseCommand : HeroesCommand
	{
		[Inject]
		public ZombieSurprisePhaseWantsInputSignal ZombieSurprisePhaseWantsInputSignal {private get; set;}
		[Inject]
		public GameModel GameModel { private get; set; }
		[Inject]
		public GameStateUtils GameStateUtils { private get; set; }
        [Inject]
        public EffectAnimationFactory EffectAnimationFactory {private get; set;}
        [Inject]
        public EffectAnimationQueue EffectAnimationQueue {private get; set;}
        [Inject]
        public GameConfig GameConfig { private get; set; }


        public override void Execute()
		{
			if (this.ShouldSkip())
			{
                // Instead of waiting for input, the skip path queues an end-turn animation that
                // ends the surprise phase, so the phase closes through the animation queue.
                EndTurnEffectAnimation animation = this.EffectAnimationFactory.CreateEffectAnimation<EndTurnEffectAnimation>();
                // Setting Type to EndSurprisePhase makes this end-turn animation close the
                // surprise phase rather than carry the default play type.
                animation.Type = PlayType.EndSurprisePhase;
                this.EffectAnimationQueue.AddAnimation(animation);
			}
			else
			{
				this.ZombieSurprisePhaseWantsInputSignal.Dispatch();
			}
		}

		private bool ShouldSkip()
		{
            var shouldAutoEndTurn = this.GameConfig.GamePaceConfig.ShouldAutoSkipSurprisePhase;
            // All three gates must hold before playable cards are even checked. For example, with
            // the flag on but the local player on the plants side, the method returns false and
            // input is requested.
            if (shouldAutoEndTurn
                && !this.GameModel.IsLocalPlayerPlants()
                && this.GameConfig.LocalPlayerAIStrategy == PvpAIStrategy.Disabled)
            {
                // Skipping is the inverse of having playable cards, so a single playable card
                // keeps the phase open for input.
                return !this.GameStateUtils.HasPlayableCards(this.GameModel.LocalPlayerId);
            }

            return false;
		}
    }
}
