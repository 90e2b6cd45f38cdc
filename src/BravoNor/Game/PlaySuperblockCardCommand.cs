/*
 * Sends a superblock play to the service and waits for the service's answer. Execute retains the
 * command, subscribes both service events, and builds a PlaySuperBlock play from the gesture's
 * source and target and the local player id. It passes the play to the service and then hands it
 * back to the PlayBuilder. Success dispatches a game-state update. Failure sends the source card
 * back and plays the error sound. Both outcomes unsubscribe the handlers and release the command.
 */
using System;
using BravoNor.Application;
using BravoNor.Core.Systems;
using BravoNor.Core.Utilities;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game {
    public class PlaySuperblockCardCommand : HeroesCommand {
        [Inject]
        public EntityGestureData EntityGestureData         { private get; set; }
        [Inject]
        public PlaySuperblockCardService PlaySuperblockCardService      { private get; set; }
        [Inject]
        public GameStateUpdatedSignal GameStateUpdatedSignal       { private get; set; }
        [Inject]
        public ReturnCardToCurrentLocationSignal ReturnCardToHandSignal { private get; set; }
        [Inject]
        public PlayCardErrorSoundSignal PlayCardErrorSoundSignal { private get; set; }
        [Inject]
        public PlayBuilder PlayBuilder                { get; set; }
        [Inject]
        public GameModel GameModel                  { private get; set; }

        public override void Execute() {
            // Retain keeps the command alive after Execute returns, until one of the service
            // handlers calls Release.
            Retain();

            // Handlers are attached before Process, so an answer delivered during Process is still
            // caught.
            PlaySuperblockCardService.OnSuccess += HandleServiceSuccess;
            PlaySuperblockCardService.OnFailure += HandleServiceFailure;
            Play play = BuildPlay();
            PlaySuperblockCardService.Process(play);
            // ReturnToSender is called as soon as Process returns, whether or not the service has
            // answered yet.
            PlayBuilder.ReturnToSender(play);
        }

        private Play BuildPlay() {
            int sourceEntityId = EntityGestureData.SourceEntity;
            int playerId = GameModel.LocalPlayerId;
            int targetEntityId = EntityGestureData.TargetEntity;
            Play play = PlayBuilder.BuildFromParameters(sourceEntityId, playerId, targetEntityId);
            play.Type = PlayType.PlaySuperBlock;
            return play;
        }
            
        private void HandleServiceFailure(ServiceFailure serviceFailure) {
            RemovePlayCardServiceHandlers();
            // Both failure signals carry the gesture's source entity, which is the card being
            // played.
            ReturnCardToHandSignal.Dispatch(EntityGestureData.SourceEntity);
            PlayCardErrorSoundSignal.Dispatch(EntityGestureData.SourceEntity);
            Release();
        }

        private void HandleServiceSuccess() {
            RemovePlayCardServiceHandlers();
            GameStateUpdatedSignal.Dispatch();
            Release();
        }

        /// <summary>
        /// Both handlers detach from the injected service, so a later play through the same service
        /// cannot call back into this released command.
        /// </summary>
        private void RemovePlayCardServiceHandlers() {
            PlaySuperblockCardService.OnSuccess -= HandleServiceSuccess;
            PlaySuperblockCardService.OnFailure -= HandleServiceFailure;
        }

    }
}
