/*
 * Handles two mulligan records. For an EndMulliganRecord, the PvP state machine is told which side
 * finished. Only a local player's finish also queues an EndMulliganAnimation, bound to that
 * player's hand view and the local mulligan screen. For a MulliganPhaseEndRecord, the opponent's
 * hand view builds a draw animation for the cards it currently holds, and that animation is
 * queued. State machine events are sent as soon as a record is processed. The visual work is only
 * added to the animation queue.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class EndMulliganRecordProcessor
    {
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        [Inject]
        public EntityModel EntityModel { private get; set; }
        [Inject]
        public GameModel GameModel { private get; set; }
        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }
        [Inject]
        public NonEntityViewMapper NonEntityViewMapper { private get; set; }
        [Inject]
        public PvpStateMachine PvpStateMachine { private get; set; }

        public void ProcessRecord(EndMulliganRecord record)
        {
            //mulligan completed by local player
            int playerId = record.GetEntityId(RecordKey.PlayerId);
            if(GameModel.IsLocalPlayer(playerId)) 
            {
                PvpStateMachine.Event(PvpEvent.PlayerMulligan);
                AddEndMulliganAnimation(playerId);
            }
            else //mulligan completed by opponent
            {
                // The opponent's finish changes state only; no animation is queued for it.
                PvpStateMachine.Event(PvpEvent.OpponentMulligan);
            }
        }

        private void AddEndMulliganAnimation(int playerId)
        {
            // The player entity's id is resolved to its hand entity, and the hand's view is looked
            // up by that hand entity's id.
            var player = EntityModel.GetEntityById(playerId);
            var handEntity = PlayerUtils.GetHandEntityFromPlayer(player, EntityModel);
            var handEntityId = handEntity.Id;
            
            var view = EntityViewMapper.GetViewObject<HandView>(handEntityId);
            var mulliganView = NonEntityViewMapper.GetViewObject<MulliganView>(NonEntityViewId.LocalMulliganScreen);
            
            var animation = AnimationFactory.CreateEffectAnimation<EndMulliganAnimation>();
            animation.Hand = view;
            animation.MulliganUI = mulliganView;
            
            AnimationQueue.AddAnimation(animation);
        }

        public void ProcessRecord(MulliganPhaseEndRecord record)
        {
            // This runs for the whole phase end, with no player check. It always animates the
            // opponent's hand, using whatever cards that hand view holds at this point.
            var opponentView = NonEntityViewMapper.GetViewObject<HandView>(NonEntityViewId.OpponentHand);
            var cardsInOpponentHand = opponentView.GetCardsInHand();
            var animation = opponentView.CreateDrawCardAnimation(cardsInOpponentHand, AnimationFactory);
            AnimationQueue.AddAnimation(animation);
        }
    
    }
}
