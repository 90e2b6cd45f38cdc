/*
 * Turns a LoseRecord into the end-of-game sequence. It adds three animations to the effect queue
 * in this order: a social-presence change, a switch of the turn state to GameDonePhase, and
 * GameOverEffectAnimation. It then fires GameEnded on the PvP state machine. GameDonePhase is the
 * phase in which GameInputStateHolder accepts no input. The state machine event fires at call
 * time, while the animations are only queued.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Records;
using BravoNor.Social;
using BravoNor.Utilities;
using MiniJSON;

namespace BravoNor.Game
{
    public class GameOverRecordProcessor
    {
        [Inject] public EffectAnimationQueue EffectAnimationQueue { private get; set; }
        [Inject] public EffectAnimationFactory EffectAnimationFactory { private get; set; }
        [Inject] public PvpStateMachine PvpStateMachine { private get; set; }
        [Inject] public PlayerEntityFinder PlayerEntityFinder { private get; set; }
        
        public virtual void ProcessRecord(LoseRecord record)
        {
            AddSetSocialPresenceAnimation();
            AddUpdateTurnPhaseAnimation();
            AddGameOverAnimation(record);

            // Fired straight after enqueuing, so the state machine moves on whether or not any
            // queued animation has run yet.
            PvpStateMachine.Event(PvpEvent.GameEnded);
        }

        private void AddSetSocialPresenceAnimation()
        {
            var animation = EffectAnimationFactory.CreateEffectAnimation<SetSocialPresenceEffectAnimation>();
            animation.HeroesPresenceKey = HeroesPresenceKey.EndOfGameRewardFlow;
            
            EffectAnimationQueue.AddAnimation(animation);
        }

        private void AddUpdateTurnPhaseAnimation()
        {
            var animation = EffectAnimationFactory.CreateEffectAnimation<UpdateTurnStateAnimation>();
            animation.NewTurnState = Turn.GameDonePhase;

            EffectAnimationQueue.AddAnimation(animation);
        }

        private void AddGameOverAnimation(LoseRecord record)
        {
            var animation = EffectAnimationFactory.CreateEffectAnimation<GameOverEffectAnimation>();

            // The record names only the loser, so the winner is derived from the player entities.
            animation.LosingPlayerId = record.PlayerId;
            animation.WinningPlayerId = GetWinningPlayerId(record);

            EffectAnimationQueue.AddAnimation(animation);
        }

        /// <summary>
        /// Returns the id of the first player entity whose id differs from the loser's. With
        /// entities 1 and 2 and record.PlayerId 1, it returns 2. If every entity has the loser's
        /// id, or there are none, it returns -1.
        /// </summary>
        private int GetWinningPlayerId(LoseRecord record)
        {
            var playerEntities = PlayerEntityFinder.FindPlayerEntities();

            foreach (var playerEntity in playerEntities)
            {
                if (playerEntity.Id != record.PlayerId)
                {
                    return playerEntity.Id;
                }
            }

            return -1;
        }
    }
}
