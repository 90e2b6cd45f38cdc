/*
 * Decides whether a card gesture on a superblock card means keep or play. A gesture without a
 * target is left alone and not marked handled. Any other gesture is marked handled and dispatched
 * to exactly one of the two signals. Keep is chosen only when the target is the local player's
 * hand entity and the source card is among the cards of that hand's SuperblockHandView. Every
 * other case is sent as a play.
 */
using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game {
    public class PlaySuperblockCommand : HeroesCommand {
        [Inject]
        public EntityGestureData EntityGestureData  { private get; set; }
        [Inject]
        public EntityModel EntityModel { private get; set; }
        [Inject]
        public PlaySuperblockCardSignal PlaySuperblockCardSignal { private get; set; }
        [Inject]
        public KeepSuperblockCardSignal KeepSuperblockCardSignal { private get; set; }
        [Inject]
        public GameModel GameModel { private get; set; }
        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }

        public override void Execute() {
            // A TargetEntity of -1 stands for no target. The command returns without setting
            // Handled, so other handlers still see the gesture.
            if (EntityGestureData.TargetEntity == -1) {
                return;
            }

            EntityGestureData.Handled = true;

            bool isMovingCardToHand = IsMovingCardToHand();
            if ( isMovingCardToHand ) {
                KeepSuperblockCardSignal.Dispatch( EntityGestureData );
            }
            else {
                PlaySuperblockCardSignal.Dispatch( EntityGestureData );
            }
        }

        private bool IsMovingCardToHand() {
            // If the local player entity cannot be found, the gesture falls through to the play
            // signal.
            Entity localPlayerEntity = EntityModel.GetEntityById( GameModel.LocalPlayerId );
            if ( localPlayerEntity == null ) {
                return false;
            }

            Entity localHandEntity = PlayerUtils.GetHandEntityFromPlayer( localPlayerEntity, EntityModel );
            // For example, if the local hand entity is 12, dropping on 12 goes on to check the
            // superblock hand, while dropping on any other entity plays the card.
            bool targetingLocalHand = EntityGestureData.TargetEntity == localHandEntity.Id;
            if ( !targetingLocalHand ) {
                return false;
            }

            bool sourceInSuperblockHandView = IsSourceInSuperblockHandView( localHandEntity );
            return sourceInSuperblockHandView;
        }

        private bool IsSourceInSuperblockHandView( Entity localHandEntity ) {
            HandView handView = EntityViewMapper.GetViewObject<HandView>(localHandEntity.Id);
            SuperblockHandView superblockHand = handView.GetSuperblockHand();
            bool sourceInSuperblockHandView = false;
            
            var cardsInHand = superblockHand.GetCardsInHand();
            // The loop keeps going after a match, and the result is the same either way. An empty
            // superblock hand yields false, which means play.
            foreach ( var card in cardsInHand ) {
                if ( card.GetCardEntityId() == EntityGestureData.SourceEntity ) {
                    sourceInSuperblockHandView = true;
                }
            }

            return sourceInSuperblockHandView;
        }
        
    }
}
